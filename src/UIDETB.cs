/*
 * Reveals or erases a picture on a RawImage as the pointer drags over it. A working copy of the
 * RawImage's texture is made and handed to the material as _RendTex. In Draw mode the copy starts
 * fully transparent and brushing restores source pixels; in Eraser mode it starts as a full copy
 * and brushing zeroes their alpha. On release, the remaining alpha is compared with the source
 * total, and completion hides the object and fires the complete trigger. Start sets the brush,
 * delegates and coordinate mapping that the pointer handlers and Update rely on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDETB : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{/// <summary>
 /// trigger of drawShape
 /// </summary>
    public enum DrawShape
    {
        Diamond,
        Circle
    }
    /// <summary>
    /// trigger of drawType
    /// </summary>
    public enum DrawType
    {
        Eraser,
        Draw
    }

    public DrawShape m_DrawShape;
    public DrawType m_DrawType;
    public EventTrigger m_EventTriggerBegin;
    public EventTrigger m_EventTriggerComplete;
    /// <summary>
    /// nowTexture
    /// </summary>
    public Texture2D m_nowTex { get; protected set; }

    /// <summary>
    /// picture
    /// </summary>
    public Texture2D m_regionTex { get; protected set; }


    /// <summary>
    /// brush size
    /// </summary>
    public int m_BrushScale = 40;

    /// <summary>
    /// complete rate
    /// </summary>
    public float m_CompleteRate = 0.99f;
    /// <summary>
    /// Sum of alpha over every source pixel, used as the denominator for the completion ratio.
    /// </summary>
    public float m_maxAlpha { get; protected set; }
    protected Vector2 m_startPos = Vector2.zero;
    protected Vector2 m_endPos = Vector2.zero;

    protected RawImage m_rawImage;
    protected RectTransform m_trans;
    protected Canvas m_canvas;
    protected bool m_isEnter;
    protected int m_radius;
    protected int m_halfRadius;
    protected int m_sqrRadius;
    protected Vector2 m_Ratio;
    protected Vector2 m_texSizeHlaf;
    protected bool m_isInitedTex = false;
    protected DrawShapeDelegate m_DrawShapeMethod;
    protected DrawTypeDelegate m_DrawTypeMethod;

    /// <summary>
    /// BeginDrag
    /// </summary>
    public virtual void BeginDrag()
    {
        m_EventTriggerBegin.Invoke();
    }
    /// <summary>
    /// Complete
    /// </summary>
    public virtual void Complete()
    {
        // Deactivating first stops Update, so no further brush stamps land after completion.
        this.gameObject.SetActive(false);
        m_EventTriggerComplete.Invoke();
    }

    public virtual void OnPointerDown(PointerEventData data)
    {
        BeginDrag();
        // Stamps at the press point, which also becomes the first end of the midpoint stamp in
        // Update.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans, Input.mousePosition, m_canvas.worldCamera, out m_startPos))
        {
            m_DrawShapeMethod(m_startPos);
        }
        m_isEnter = true;
    }
    public virtual void OnPointerUp(PointerEventData data)
    {
        m_isEnter = false;
        float restTexAlpha = 0.0f;
        // Every pixel is read on each release, so the cost grows with texture width × height.
        for (int i = 0; i < m_nowTex.width; i++)
        {
            for (int j = 0; j < m_nowTex.height; j++)
            {
                restTexAlpha += m_nowTex.GetPixel(i, j).a;
            }
        }
        Debug.Log("   还有剩余  " + restTexAlpha / m_maxAlpha);
        if (m_DrawType == DrawType.Draw)
        {
            // Draw mode completes when nearly all source alpha is back: with m_CompleteRate 0.99
            // and a total of 10000, more than 9900 must remain. If the source has no alpha at all,
            // 0/0 gives NaN and neither test passes.
            if ((restTexAlpha) / m_maxAlpha > m_CompleteRate)
            {
                Complete();
            }
        }
        else
        {
            // Eraser mode needs the remainder below 1 - 0.99 = 0.01 of the total, for example
            // under 100 of 10000.
            if ((restTexAlpha) / m_maxAlpha < 1 - m_CompleteRate)
            {
                Complete();
            }
        }
    }
    public void Start()
    {
        // With m_BrushScale 40, the radius is 20 pixels and the squared radius used by the circle
        // test is 400.
        m_radius = m_BrushScale / 2;
        m_halfRadius = m_radius / 2;
        m_sqrRadius = m_radius * m_radius;

        m_trans = transform as RectTransform;
        m_canvas = UIRoot.Instance.GetComponent<Canvas>();

        switch (m_DrawShape)
        {
            case DrawShape.Diamond:
                m_DrawShapeMethod = DrawDiamond;
                break;
            case DrawShape.Circle:
                m_DrawShapeMethod = DrawCircle;
                break;
            default:
                m_DrawShapeMethod = DrawDiamond;
                break;
        }

        if (m_DrawType == DrawType.Draw)
        {
            m_DrawTypeMethod = Draw;
        }
        else
        {
            m_DrawTypeMethod = Eraser;
        }
        InitTex();
        // Texture pixels per local UI unit. It is computed after InitTex because it needs
        // m_regionTex; a 512-pixel texture on a 256-unit-wide rect gives 2.
        m_Ratio = new Vector2(m_regionTex.width / m_trans.sizeDelta.x, m_regionTex.height / m_trans.sizeDelta.y);
    }
    public void InitTex()
    {
        // The guard lets InitTex run early from elsewhere without Start repeating it, which would
        // add the source alpha into m_maxAlpha a second time.
        if (m_isInitedTex)
        {
            return;
        }
        m_rawImage = GetComponent<RawImage>();
        m_regionTex = m_rawImage.texture as Texture2D;
        m_texSizeHlaf = new Vector2(m_regionTex.width / 2, m_regionTex.height / 2);
        m_nowTex = new Texture2D(m_regionTex.width, m_regionTex.height, m_regionTex.format, false);
        m_nowTex.filterMode = m_regionTex.filterMode;
        m_nowTex.wrapMode = m_regionTex.wrapMode;
        //init texture
        DrawTypeDelegate DrawTypeMethod;
        if (m_DrawType == DrawType.Eraser)
        {
            DrawTypeMethod = Draw;
        }
        else
        {
            DrawTypeMethod = Eraser;
        }

        for (int i = 0; i < m_regionTex.width; i++)
        {
            for (int j = 0; j < m_regionTex.height; j++)
            {
                Color color = m_regionTex.GetPixel(i, j);
                m_maxAlpha += color.a;
                DrawTypeMethod(ref i, ref j, color);
            }
        }
        m_nowTex.Apply();
        // The material reads the working copy through _RendTex, and the brush methods set it again
        // after each change.
        m_rawImage.material.SetTexture("_RendTex", m_nowTex);
        m_isInitedTex = true;
    }

    protected void Update()
    {
        if (m_isEnter)
        {
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans, Input.mousePosition, m_canvas.worldCamera, out m_endPos))
            {
                m_DrawShapeMethod(m_endPos);
                // The extra stamp halfway between the previous and current pointer positions
                // narrows gaps left when the pointer moves far within one frame.
                Vector2 Mid = (m_startPos + m_endPos) / 2.0f;
                m_DrawShapeMethod(Mid);
            }
            m_startPos = m_endPos;
        }
    }

    protected delegate void DrawShapeDelegate(Vector2 position);

    /// <summary>
    /// draw circle
    /// </summary>
    /// <param name="position">Position.</param>
    private void DrawCircle(Vector2 position)
    {
        // Local rect coordinates are measured from the pivot, so adding half the texture size maps
        // local (0,0) to the texture centre. With ratio 2 and width 512, local x -128 becomes
        // pixel 0.
        int centerX = (int)(position.x * m_Ratio.x + m_texSizeHlaf.x);
        int centerY = (int)(position.y * m_Ratio.y + m_texSizeHlaf.y);

        for (int i = -m_radius; i <= m_radius; i++)
        {
            int x = centerX + i;
            if (x >= m_nowTex.width)
            {
                break;
            }
            else if (x < 0)
            {
                continue;
            }

            for (int j = -m_radius; j <= m_radius; j++)
            {
                if ((i * i + j * j) > m_sqrRadius)
                {
                    continue;
                }
                int y = centerY + j;
                if (y >= m_nowTex.height)
                {
                    break;
                }
                else if (y < 0)
                {
                    continue;
                }
                m_DrawTypeMethod(ref x, ref y, m_regionTex.GetPixel(x, y));
            }
        }
        m_nowTex.Apply();
        m_rawImage.material.SetTexture("_RendTex", m_nowTex);
    }
    /// <summary>
    /// Draw the square.
    /// </summary>
    /// <param name="position">Position.</param>
    private void DrawDiamond(Vector2 position)
    {
        int centerX = (int)(position.x * m_Ratio.x + m_texSizeHlaf.x);
        int centerY = (int)(position.y * m_Ratio.y + m_texSizeHlaf.y);

        // Fills every pixel of the square of side 2 × m_radius + 1 around the centre, 41 × 41 for
        // radius 20, with no distance test.
        for (int i = centerX - m_radius; i <= centerX + m_radius; i++)
        {
            for (int j = centerY - m_radius; j <= centerY + m_radius; j++)
            {
                if (i >= m_nowTex.width || j >= m_nowTex.height)
                {
                    break;
                }
                else if (i < 0 || j < 0)
                {
                    continue;
                }
                // The loop counters are passed by ref only to match the delegate; Draw and Eraser
                // read them without changing them.
                m_DrawTypeMethod(ref i, ref j, m_regionTex.GetPixel(i, j));
            }
        }
        m_nowTex.Apply();
        m_rawImage.material.SetTexture("_RendTex", m_nowTex);
    }

    protected delegate void DrawTypeDelegate(ref int x, ref int y, Color color);
    /// <summary>
    /// draw the specified x, y and color.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="color">Color.</param>
    private void Draw(ref int x, ref int y, Color color)
    {
        m_nowTex.SetPixel(x, y, color);
    }

    /// <summary>
    /// eraser the specified x, y and color.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="color">Color.</param>
    private void Eraser(ref int x, ref int y, Color color)
    {
        // The source colour is kept with its alpha zeroed, so the pixel becomes fully transparent.
        color.a = 0.0f;
        m_nowTex.SetPixel(x, y, color);
    }
}
