/*
 * Draws a 160 by 60 pixel window, centred horizontally near the top of the GUI, from corner, edge
 * and fill textures, plus score and stage label images. It also positions two GUIText fields to go
 * with it. downTexture starts at -160 and eases to zero, so the window and text slide into place
 * together. FixedUpdate advances the slide, and OnGUI draws only on repaint events.
 */
using UnityEngine;

public class xr_uiResultWindow : MonoBehaviour
{
    public Texture2D winBottom;
    public Texture2D winLb;
    public Texture2D winLeft;
    public Texture2D winLt;
    public Texture2D winMid;
    public Texture2D winRb;
    public Texture2D winRight;
    public Texture2D winRt;
    public Texture2D winTop;
    public Texture2D winLine;
    public Texture2D score;
    public Texture2D stage;
    public GUIText txtScore;
    public GUIText txtStage;

    /// <summary>
    /// Starts 160 pixels up so every piece begins above its resting place. Each fixed step closes
    /// 30% of the gap, so -160 becomes -112, then -78.4, snapping to zero under 0.1.
    /// </summary>
    Vector2 downTexture = new Vector2(0, -160);

	// Use this for initialization
	void Start()
    {
        txtScore.material.color = Color.black;
        txtStage.material.color = Color.black;
	}

    void FixedUpdate()
    {
        // Both text offsets add the same downTexture, so the text follows the window's slide.
        txtScore.pixelOffset = new Vector2(20, 34) + downTexture;
        txtStage.pixelOffset = new Vector2(20, 59) + downTexture;

        if (Mathf.Abs((new Vector2(0, 0) - downTexture).magnitude) > 0.1f)
        {
            // Vector3.Lerp is fed the two Vector2 values and its result converts back, dropping z.
            downTexture = Vector3.Lerp(downTexture, new Vector2(0, 0), 0.3f);
        }
        else
        {
            downTexture = new Vector2(0, 0);
        }
    }
	
	// Update is called once per frame
	void Update()
    {
	}

    void OnGUI()
    {
        if (Event.current.type != EventType.Repaint)
            return;

        Vector2 offset = Vector2.zero;
        Vector2 size = Vector2.zero;
        Rect r = new Rect(0, 0, 0, 0);

        offset = new Vector2(-60.0f, 71.0f) + downTexture;
        size = new Vector2(120.0f, 20.0f);
        // Each rect's x is half the screen width plus offset.x, and its y is offset.y minus
        // size.y. Rows therefore span 11 to 31, 31 to 51 and 51 to 71, and columns span -80 to
        // -60, -60 to 60 and 60 to 80 around the centre.
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winBottom);
        offset = new Vector2(-80.0f, 71.0f) + downTexture;
        size = new Vector2(20.0f, 20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winLb);
        offset = new Vector2(-80.0f, 51.0f) + downTexture;
        size = new Vector2(20.0f, 20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winLeft);
        offset = new Vector2(-80.0f, 11.0f) + downTexture;
        size = new Vector2(20.0f, -20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        // With height -20 at offset 11, y becomes 31 and the rect runs back up to 11. This covers
        // the same row as the top edge but with the opposite vertical direction.
        Graphics.DrawTexture(r, winLt);
        offset = new Vector2(-60.0f, 51.0f) + downTexture;
        size = new Vector2(120.0f, 20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winMid);
        offset = new Vector2(80.0f, 71.0f) + downTexture;
        // Negative widths on the right-hand pieces work the same way horizontally: x starts at +80
        // and runs back to +60.
        size = new Vector2(-20.0f, 20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winRb);
        offset = new Vector2(80.0f, 51.0f) + downTexture;
        size = new Vector2(-20.0f, 20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winRight);
        offset = new Vector2(80.0f, 11.0f) + downTexture;
        size = new Vector2(-20.0f, -20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winRt);
        offset = new Vector2(-60.0f, 11.0f) + downTexture;
        size = new Vector2(120.0f, -20.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, winTop);

        // The label images sit on the left half of the window: score spans y 46 to 61, and stage
        // spans y 21 to 36, both from x -60 to +2.
        offset = new Vector2(-60.0f, 61.0f) + downTexture;
        size = new Vector2(62.0f, 15.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, score);
        offset = new Vector2(-60.0f, 36.0f) + downTexture;
        size = new Vector2(62.0f, 15.0f);
        r = new Rect(Screen.width / 2 + offset.x, offset.y - size.y, size.x, size.y);
        Graphics.DrawTexture(r, stage);
    }
}
