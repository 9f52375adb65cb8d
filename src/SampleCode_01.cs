using UnityEngine;
using System.Collections.Generic;


/*
 * 
 * C#에서의 버츄얼 함수
 * 
 *  - 오버라이드 키워드는 버츄얼 키워드가 붙어 있는 함수를 오버라이드 할때 사용한다.
 *  
 */


public class SampleCode_01 : MonoBehaviour
{
    public List<EventDelegate> m_callMethod = new List<EventDelegate>();

    private static int staticValue;
    private int m_memberValue;


    private Animator m_ani;



    /// <summary>
    /// Unity can run a MonoBehaviour constructor in the editor and during loading, so it should
    /// only set plain fields and not touch the Unity API.
    /// </summary>
    public SampleCode_01()
    {
        // 생성자는 강제 호출된다. 
        // 생성자의 호출 순서
        //  - static SampleCode01 함수 호출
        //  - SampleCode_01 생성자 호출
        //  - MonoBehaviour의 생성자

        m_memberValue = 20;

        // 주의 사항
        // - 선 초기화순으로 초기화가 이루어 진다. 선 초기화 했던 내용이 생성자에 의해서, 초기화 되지 않을수 있다.
        //   기존에 선 초기화 된 값을 재 초기화 함으로써 실수를 유발할 수 있다. 
    }

    /// <summary>
    /// Runs once, before the first instance is made or a static member is first used, so
    /// PrintStaticValue always sees 10.
    /// </summary>
    static SampleCode_01()
    {
        // 맴버 변수들에는 초기값을 지정할 수 없다. 실선언 상황에서 초기화가 이루어 진다. 
        // 초기화가 안되었을 경우 초기값은 0 이다.(C#의 특징)

        staticValue = 10;
    }

    public static void PrintStaticValue()
    {
        Debug.Log(staticValue);
    }

    public void PrintMemberValue()
    {
        Debug.Log(m_memberValue);
    }


    void Awake()
    {
    }




    // Use this for initialization
    void Start()
    {
        EventDelegate.Execute(m_callMethod);

        // Update reads m_ani every frame, so this object needs an Animator. m_ani stays null until
        // Start has run.
        m_ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        float axisH = Input.GetAxis("Horizontal");
        float axisV = Input.GetAxis("Vertical");

        m_ani.SetFloat("Speed", axisV);
        m_ani.SetFloat("Direction", axisH);


	}

    void CallMethod()
    {
        EventDelegate.Execute(m_callMethod);
    }

    [ContextMenu("Test Call Method")]
    public void TestCallMethod()
    {
    }
}
