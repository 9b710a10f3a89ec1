/*
 * Steers the spotlight by tilting the phone. While IsRun is set and the bag window's settings
 * background is not showing, Update adds scaled acceleration to a stored position each frame. It
 * clamps that position to m_Min and m_Max and passes it to InitClick, which moves the finger rect
 * and writes the centre and radius to the image's material. OnDrag only updates m_NowPos, which it
 * does not pass to InitClick.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MoveAperture : DragBase, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public RectTransform m_FingerTrans;
        internal Image m_FingerImage;
        private RectTransform m_Trans;
        private Material m_Material;

        private System.Action m_FinishCallBack;

        internal Sequence m_Tweener;

        private float m_TargetRadius = 100f;
        private Vector2 m_TargetPos = new Vector2(65f, 0f);
        private Window_Bag m_bag;
        public bool IsRun;
        private float x=0, y=0;
        void Start()
        {
            m_bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            m_Material = GetComponent<Image>().material;
            m_Trans = GetComponent<RectTransform>();
            m_FingerImage = m_FingerTrans.GetComponent<Image>();

            // Sizes the spotlight image to the full screen, so the material covers the whole view.
            m_Trans.sizeDelta = UIRoot.Instance.m_FullScreenSize;

            InitClick(new Vector2(0, 0), 90f);
        }

        public void InitClick(Vector2 Pos, float Radius, System.Action FinishCallBack = null)
        {
            m_FingerTrans.anchoredPosition = Pos;
            m_TargetRadius = Radius;
            m_Material.SetVector("_Center", Pos);
            // A zero-length DOFloat sets "_Silder" to the radius at once.
            m_Material.DOFloat(Radius, "_Silder", 0f);
            m_FinishCallBack = FinishCallBack;
            gameObject.SetActive(true);
        }

        private void Update()
        {
            if (IsRun)
            {
                // Tilting is ignored while the settings background is active.
                if (m_bag != null && m_bag.SettingBG.activeInHierarchy != false)
                {
                    return;
                }
                // The increment is not scaled by Time.deltaTime, so speed depends on frame rate.
                // For example, a tilt of 0.1 on x moves x by 3 units per frame.
                x +=  Input.acceleration.x*30;
                y +=  Input.acceleration.y*50f;



                if (x < m_Min.x)
                {
                    x = m_Min.x;
                }
                else if (x > m_Max.x)
                {
                    x = m_Max.x;
                }

                if (y < m_Min.y)
                {
                    y = m_Min.y;
                }
                else if (y > m_Max.y)
                {
                    y = m_Max.y;
                }

                m_NowPos = new Vector2(x, y);

                InitClick(m_NowPos, 90f);

            }

        }


        public override void OnDrag(PointerEventData eventData)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
            m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
            m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);
        }
    }
