/*
 * Destroys everything that reaches the bottom collider; a missed good item lowers the
 * MiniGame1Manager score only while its game is still running.
 */
using UnityEngine;

public class BottomCollider : MonoBehaviour
{
    private MiniGame1Manager _MiniGame1Manager;

    // Use this for initialization
    void Start()
    {
        _MiniGame1Manager = FindObjectOfType<MiniGame1Manager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Mini1Target" && !_MiniGame1Manager.gameOverFlag)
        {
            _MiniGame1Manager.DecreaseScoreUpdate();
            Debug.Log("decrease");
        }

        // Runs for every tag, so nothing piles up at the bottom.
        Destroy(other.gameObject);
    }
}
