/*
 * Pages a strip of content horizontally by mouse drag, arrow buttons or the PageMove event. Page_N
 * holds the current page, and Move tweens the local x to Page_N * -Distance_page, so page 2 with a
 * spacing of 10 lands at x = -20. While the button is held, Update drags the strip with the
 * pointer. It turns a page once the drag passes Distance_back, and releasing earlier snaps the
 * strip back to the current page. The static bo_use flag switches all of this off for every
 * instance at once.
 */
using UnityEngine;

public class ChangePage : MonoBehaviour {
    public int Page_Max;            //页面个数
    public float Distance_page;     //页面间距
    [SerializeField]
    private int Page_N = 0;         //页码
    private Vector3 CurrentP;       //当前位置
    private Vector3 MouseDP;        //刚触摸世界位置
    private Vector3 MouseP;         //当前触摸世界位置
    private bool bo_click = false;

    /// <summary>
    /// Drag distance in world units that turns a page before the button is released.
    /// </summary>
    public float Distance_back;     //返回距离

    public static bool bo_use=true;

    public float MoveTime;
    public GameObject ArrowL;
    public GameObject ArrowR;
    public AudioClip Bt_Down;
    private void Update()
    {
        // Arrows are hidden on the first and last page, where no further page exists in that
        // direction.
        if (bo_use)
        {
            if (Page_N == 0)
            {
                ArrowL.SetActive(false);
            }
            else
            {
                ArrowL.SetActive(true);
            }

            if (Page_N == Page_Max - 1)
            {
                ArrowR.SetActive(false);
            }
            else
            {
                ArrowR.SetActive(true);
            }

            if (Input.GetMouseButtonDown(0))
            {
                // Records the start position and stops any running snap tween, so the drag starts
                // from where the strip really is.
                CurrentP = this.transform.localPosition;
                iTween.Stop(gameObject);
                // The pointer is converted to world space so that drag offsets share units with
                // Distance_back and Distance_page.
                MouseDP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                MouseDP.z = 0;
                bo_click = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                bo_click = false;
                // On release the strip snaps to the current Page_N. A drag that already passed the
                // threshold has cleared bo_click and tweened on its own.
                Move();
            }



            if (bo_click)
            {
                if (Input.GetMouseButton(0))
                {
                    MouseP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
                // The strip follows the pointer: its start x plus the pointer's x travel since the
                // press.
                transform.SetLocalPositionX(CurrentP.x + MouseP.x - MouseDP.x);
                // A rightward drag past the threshold goes back one page, or snaps back on page 0.
                // For example, with Distance_back 2, a +2.5 drag turns the page. Clearing bo_click
                // means one press turns at most one page.
                if (MouseP.x - MouseDP.x > Distance_back)
                {
                    bo_click = false;
                    if (Page_N == 0)
                    {
                        Move();
                    }
                    else
                    {
                        Page_N -= 1;
                        Move();
                    }
                }
                // A leftward drag past the threshold advances one page, and stays on the last page
                // when Page_N is already Page_Max - 1.
                if (MouseP.x - MouseDP.x < -Distance_back)
                {
                    bo_click = false;
                    if (Page_N == Page_Max - 1)
                    {
                        Move();
                    }
                    else
                    {
                        Page_N += 1;
                        Move();
                    }
                }
            }
        }
    }

    void OnEnable()
    {
        GameEventManager.PageMove += MovePage;
    }
    void OnDisable()

    {
        GameEventManager.PageMove -= MovePage;
    }

    void MovePage(int value)
    {
        // The signed gap to the requested page is passed to MoveWithWay. A request for the current
        // page does nothing.
        int spaceValue = value - Page_N;
        if (spaceValue > 0)
        {
            MoveWithWay(spaceValue);      
        }
        else if (spaceValue < 0)
        {
            MoveWithWay(spaceValue);
        }
    }
    void Move()
    {
        // Pages sit Distance_page apart and move left as the page number rises. The tween uses
        // local space and an overshooting ease.
        iTween.MoveTo(gameObject, iTween.Hash("x", Page_N * -Distance_page, "time", MoveTime, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
    }

    public void MoveEnd()
    {
        // Steps Page_N up to the last page, starting a tween toward each page on the way. The
        // final Move aims at Page_Max - 1.
        while (Page_N != Page_Max-1)
        {
            Page_N++;
            Move();
        }
        if (Page_N == Page_Max - 1)
        {
            Move();
        }
    }

    void MoveWithWay(int way)
    {
       // way is a signed page count: 3 gives three Page_N++ steps and -2 gives two Page_N-- steps,
       // each followed by Move.
       int value= Mathf.Abs(way);
        while (value!= 0)
        {          
            value--;
            if (way > 0)
            {
                Page_N++; 
            }
            else
            {
                Page_N--;
            }
            Move();
        }
    }

    void ArrowDown()
    {
        EffectMusicController.Instance.Play(Bt_Down);
    
    }
    void ArrwoClick(tk2dUIItem arrow)
    {
        // The arrow's side picks the direction. An arrow at negative local x goes back a page and
        // any other arrow goes forward, each kept within 0 to Page_Max - 1.
        if (arrow.transform.localPosition.x < 0)
        {
            if (Page_N == 0)
            {
                Move();
            }
            else
            {
                Page_N--;
                Move();
            }
        }
        else 
        {
            if (Page_N == Page_Max - 1)
            {
                Move();
            }
            else
            {
                Page_N++;
                Move();
            }
        }
    }
}
