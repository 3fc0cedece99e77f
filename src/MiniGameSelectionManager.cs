using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniGameSelectionManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void MiniGameSelected(string scene)
    {
        FlurryAnalyticsCheck.EndSessionFlurry();
        SceneManager.LoadScene(scene);
        Debug.Log("somethig");
    }
}
