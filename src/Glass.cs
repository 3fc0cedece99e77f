/*
 * Handles a tap on one cup of the shell game. While the manager allows checking, it scores the tap
 * as right or wrong, reports the result to the manager through SendMessage, and lifts this cup to
 * local y 200 over one second to reveal what is under it.
 */
using UnityEngine;

public class Glass : MonoBehaviour
{
    public GameObject miniGame4Manager;
    MiniGame4Manager _miniGame4Manager;

    // Start is called before the first frame update
    void Start()
    {
        _miniGame4Manager = miniGame4Manager.GetComponent<MiniGame4Manager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ObjectPointerDown()
    {
        // The ball is parented under the cup that hides it, so a cup with more than one child
        // counts as holding the ball.
        if (gameObject.transform.childCount > 1 && _miniGame4Manager.canCheck)
        {
            // canCheck is cleared before reporting, so later taps are ignored until the manager
            // sets it again after the next shuffle.
            _miniGame4Manager.canCheck = false;
            Debug.Log("CORRECT ANSWER");
            miniGame4Manager.SendMessage("RightChoice");
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x, 200f, 0f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else
        {
            if (_miniGame4Manager.canCheck)
            {
                _miniGame4Manager.canCheck = false;
                Debug.Log("WRONG ANSWER");
                miniGame4Manager.SendMessage("WrongChoice");
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x, 200f, 0f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
            }

        }
    }
}
