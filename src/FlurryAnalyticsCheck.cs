using UnityEngine;

public class FlurryAnalyticsCheck : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void StartFlurry(string EventsName)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
        }
    }

    public static void EndSessionFlurry()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
        }
    }
}
