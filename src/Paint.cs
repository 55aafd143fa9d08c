using UnityEngine;
using UnityEngine.UI;

public class Paint : MonoBehaviour
{
    public Image maskimage;
    public Texture2D image2d;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //마스크 구동부
        if (Input.GetMouseButton(0)) // 0 is left button 1 is right button 2 is center button
        {
            // Screen pixel coordinates are used directly as texture coordinates, so they only line
            // up when the texture matches the screen size.
            int x = (int)Input.mousePosition.x;
            int y = (int)Input.mousePosition.y;
            image2d.SetPixel(x, y, Color.black);
            image2d.Apply();
        }
    }
}
