using UnityEngine;
using System;

/// <summary>
/// OnMouseDown, OnMouseDrag and OnMouseUp only fire on objects with a collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{


    Vector3 screenPoint;
    Vector3 offset;

    //입력 이벤트 발생 시 외부에 알려줌
    public event Action ActionDownEvent;          // OnMouseDown 이벤트
    public event Action ActionMoveEvent;         // OnMouseDrag 이벤트
    public event Action ActionUpEvent;          // OnMouseUp 이벤트

    /// <summary>
    /// The offset keeps the grabbed point under the cursor, so the item doesn't jump to the cursor
    /// on the first drag.
    /// </summary>
    void OnMouseDown()
    {
        //Z축 값을 계속 유지

        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        // The cursor stays hidden while dragging and is shown again in OnMouseUp.
        Cursor.visible = false;

        //외부에 알려줌
        if (ActionDownEvent != null)
            ActionDownEvent();

    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPos = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPos;

        // Drop handling is chosen by the object's name, so renaming an item in the scene turns off
        // its story step.
        if (this.transform.name == "Blender")
        {
            if (gameObject.transform.position.x > -13f && gameObject.transform.position.x < -11f && gameObject.transform.position.y > -1f && gameObject.transform.position.y < 1f)
            {
                // Removing this component stops further dragging, so the step is triggered only
                // once. OnMouseUp then never runs, so the cursor is shown again here.
                Cursor.visible = true;
                Destroy(gameObject.GetComponent<Drag>());
                // Needs an active object named Scene2 carrying a Scene2 component, or this call
                // throws.
                GameObject.Find("Scene2").GetComponent<Scene2>().BlendermixPutInBowl();
            }
        }

        //외부에 알려줌
        if (ActionMoveEvent != null)
            ActionMoveEvent();
    }

    void OnMouseUp()
    {
        Cursor.visible = true;

        //외부에 알려줌
        if (ActionUpEvent != null)
            ActionUpEvent();

        if (this.transform.name == "PowderBowl")
        {
            if (gameObject.transform.position.x > -2f && gameObject.transform.position.x < 0f && gameObject.transform.position.y > 1.4f && gameObject.transform.position.y < 3.75f)
            {
                Destroy(gameObject.GetComponent<Drag>());
                GameObject.Find("Scene3").GetComponent<Scene3>().BowlPutSuger();
            }
        }

        if (this.transform.name == "Spoon")
        {
            // The spoon's target depends on the shared flag. It goes into the bag before the jug
            // is in play and into the jug afterwards.
            if (GameManager.Instance.JugActive == false)
            {
                if (gameObject.transform.position.x > -1f && gameObject.transform.position.x < 1f && gameObject.transform.position.y > -1f && gameObject.transform.position.y < 1f)
                {
                    Destroy(gameObject.GetComponent<Drag>());
                    GameObject.Find("Scene2").GetComponent<Scene2>().SpoonInBag();
                }
            }
            else // JugActive == true
            {
                // The bag's range, moved with the camera to the jug at x -6.4.
                if (gameObject.transform.position.x > -7.4f && gameObject.transform.position.x < -5.4f && gameObject.transform.position.y > 0f && gameObject.transform.position.y < 3f)
                {
                    Destroy(gameObject.GetComponent<Drag>());
                    GameObject.Find("Scene2").GetComponent<Scene2>().SpoonInJug();
                }
            }
        }
    }
}
