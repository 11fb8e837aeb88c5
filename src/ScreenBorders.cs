/*
 * Places the border transforms on the camera's screen edges in world units during Awake and
 * exposes the four main border positions.
 */
using UnityEngine;

public class ScreenBorders : Singleton<ScreenBorders>
{


    public Transform LeftBorder;
    public Transform RightBorder;
    public Transform TopBorder;
    public Transform BottomBorder;
    public Transform DiagonalRightBorder;
    public Transform DiagonalLeftBorder;
    public Transform DiagonalBottomRightBorder;
    public Transform DiagonalBottomLeftBorder;

    public Vector3 LeftPosition
    {
        get { return LeftBorder.position; }
    }

    public Vector3 RightPosition
    {
        get { return RightBorder.position; }
    }

    public Vector3 TopPosition
    {
        get { return TopBorder.position; }
    }

    public Vector3 BottomPosition
    {
        get { return BottomBorder.position; }
    }

    void Awake()
    {
        // Position the walls based on world coordinates
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(0, 0));

        // ScreenToWorldPoint of screen (0,0) gives the bottom-left corner, so its x is the left
        // edge and its y the bottom edge.
        LeftBorder.transform.position = new Vector3(worldPoint.x, 0, 0);
        BottomBorder.transform.position = new Vector3(0, worldPoint.y, 0);

        // The top-left y is the negated bottom y, which meets the top edge only when the view is
        // centred on y zero.
        DiagonalLeftBorder.transform.position = new Vector3(worldPoint.x, -worldPoint.y);
        DiagonalBottomLeftBorder.transform.position = new Vector3(worldPoint.x, worldPoint.y);

        Vector3 worldScreen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        RightBorder.transform.position = new Vector3(worldScreen.x, 0, 0);
        TopBorder.transform.position = new Vector3(0, worldScreen.y, 0);

        DiagonalRightBorder.transform.position = new Vector3(worldScreen.x, worldScreen.y);
        // In the same way, the bottom-right x is the negated left x.
        DiagonalBottomRightBorder.transform.position = new Vector3(-worldPoint.x, worldPoint.y);
    }


}
