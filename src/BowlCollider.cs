using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class BowlCollider : MonoBehaviour
{
    TweenRotation tween;
    MoveObjects_Script _MoveObjectScript;

    public GameObject bar;

    public GameObject shelf_object;

    GameObject obj_bowlchild;
    GameObject Shelf;

    ParticleSystem ObjectParticles;

    Vector3 returnPosition;

    public bool animation_on;

    public GameObject Honey_Shelf;
    int fruitCount;
    int in_bowl;

    public GameObject newParent;

    private BowlStick _bowlStick;
    public GameObject bowlStickGO;

    void Start()
    {
        _MoveObjectScript = shelf_object.GetComponent<MoveObjects_Script>();

        Debug.Log(_MoveObjectScript + " soetjklfhj");

        fruitCount = 0;
        in_bowl = 0;
        animation_on = false;

        _bowlStick = bowlStickGO.GetComponent<BowlStick>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Tomato_Shelf" || other.name == "Cucumber_shelf"
            || other.name == "Carrot_Shelf" || other.name == "Honey_Stick")
        {
            Debug.Log("Collided! Go in the bowl.");
            animation_on = true;

            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;

            if (other.name == "Tomato_Shelf" || other.name == "Cucumber_shelf" || other.name == "Carrot_Shelf")
            {
                shelf_object = other.gameObject;
                Shelf = other.transform.parent.gameObject;
                returnPosition = shelf_object.GetComponent<MoveObjects_Script>().returnPosition;

                other.tag = "Untagged";
                print(returnPosition);
            }
            else if (other.name == "Honey_Stick")
            {
                Shelf = other.gameObject.transform.parent.parent.gameObject;
                returnPosition = new Vector3(0f, 0f, 0f);
                other.gameObject.transform.parent.tag = "Untagged";
            }

            //Assign the Shelf Object as parent
            other.transform.SetParent(this.gameObject.transform);

            //Assigning object image from collider
            obj_bowlchild = other.transform.GetChild(0).gameObject;

            //Making a list of fruit tags
            var fruits = new List<string>();
            fruits.Add("Carrot");
            fruits.Add("Cucumber");
            fruits.Add("Tomato");

            //Condition to check if the object is Fruit
            if (fruits.Contains(other.transform.GetChild(0).gameObject.tag))
            {
                //Condition to set the image accordingly once it reaches the bowl
                if (fruitCount == 0)
                {
                    SetBowlImage(other, fruitCount);
                    fruitCount++;
                    obj_bowlchild.transform.localPosition = new Vector3(-40f, -50f, 0f);

                    //Side function to fade out the object inside the bar
                    FadeBarObject(obj_bowlchild);
                }
                else
                {
                    print(fruitCount);
                    SetBowlImage(other, fruitCount);
                    fruitCount++;
                    obj_bowlchild.transform.localPosition = new Vector3(40f, -50f, 0f);
                    //Side function to fade out the object inside the bar
                    FadeBarObject(obj_bowlchild);
                }
            }
            else //Special Case to check if the object is Honey
            {
                Debug.Log("Set the honey bowl image");
                SetBowlImage(other, fruitCount);
                obj_bowlchild.transform.localPosition = new Vector3(1f, -3f, 0f);
                //Side function to fade out the object inside the bar
                FadeBarObject(obj_bowlchild);
            }


            // ==== Motion animations for Moving it in the Bowl, Rotating it and then fading it

            //Move the object to the Bowl Position
            iTween.MoveTo(other.gameObject, iTween.Hash(
                    "position", new Vector3(5f, 120f, 0f),
                    "time", 0.1f,
                     "islocal", true));

            //Play Particles once object collides with the Bowl
            ObjectParticles = other.transform.GetChild(0).GetComponent<ParticleSystem>();
            ObjectParticles.Play();
            ObjectRotator(other.gameObject);

            FadeOutBowlObject(obj_bowlchild);

            //Co-Routine timer to stop the particles and move object back to shelf
            StartCoroutine("StopParticles", other.gameObject);

            print("in_bowl:" + in_bowl);
            if (in_bowl == 3)
            {
                Invoke("CanMoveStick",2f);
            }
        }
    }

    private void CanMoveStick()
    {
        Debug.Log("CanMove Stick");
        transform.SetParent(newParent.transform);
        _bowlStick.EnableStick();
    }

    //Side Function to set the bowl image accordingly
    private void SetBowlImage(Collider2D other, int fruitCount)
    {
        GameObject collision_child = other.transform.GetChild(0).gameObject;

        print("Setting bowl image as:" + collision_child.name);
        collision_child.transform.SetParent(this.gameObject.transform);

        collision_child.transform.SetAsFirstSibling();

        collision_child.transform.GetComponent<Image>().enabled = true;
        in_bowl++;
    }

    //Side Function to fade the child objects inside the bar and show only the object in the shelf
    private void FadeBarObject(GameObject obj_bowlchild)
    {
        Transform[] bar_childs;
        bar_childs = bar.GetComponentsInChildren<Transform>();
        foreach (var child in bar_childs)
        {
            if (child.gameObject.tag == obj_bowlchild.tag)
            {
                child.gameObject.GetComponent<Image>().CrossFadeAlpha(0.5f, 0.2f, false);
            }
        }
    }

    //Side function to fade the object inside the bowl
    private void FadeOutBowlObject(GameObject obj_bowlchild)
    {
        print("Inside fade out:" + obj_bowlchild.name);

        obj_bowlchild.GetComponent<Image>().CrossFadeAlpha(1f, 2f, false);
    }


    //==== Timer function to stop the rotation, particles system and return the object from our collider to the Shelf
    IEnumerator StopParticles(GameObject other)
    {
        Debug.Log("Inside Stop Patricles:" + other.name);
        yield return new WaitForSeconds(2f);
        ObjectParticles.Stop();

        Destroy(tween);
        yield return new WaitForSeconds(.5f);
        if (other.name != "Honey_Stick")
        {
            other.transform.SetParent(Shelf.transform);
            iTween.MoveTo(other.gameObject, iTween.Hash(
                    "position", returnPosition,
                    "time", 0.25f,
                     "islocal", true));
        }
        else
        {
            other.transform.SetParent(Honey_Shelf.transform);
            iTween.MoveTo(other.gameObject, iTween.Hash(
                    "position", returnPosition,
                    "time", 0.25f,
                     "islocal", true));

            yield return new WaitForSeconds(0.3f);

            other.GetComponent<Image>().enabled = false;
        }

        animation_on = false;

    }

    //Side Function to define the to and from location for TweenRotation
    void ObjectRotator(GameObject obj)
    {
        tween = obj.gameObject.AddComponent<TweenRotation>();
        tween.duration = 0.3f;
        tween.from = new Vector3(0f, 0f, 10f);
        tween.to = new Vector3(0f, 0f, -10f);
        tween.style = UITweener.Style.PingPong;
    }
    
    private IEnumerator BowlStickAnimation(GameObject bowl)
    {
        yield return new WaitForSeconds(5f);

        GameObject bowl_stick = bowl.transform.GetChild(3).gameObject;

        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(1f);
            iTween.MoveTo(bowl_stick, iTween.Hash(
                "position", new Vector3(0, 0, 0),
                "time", 5,
                "islocal", true));
        }
    }
}
