using UnityEngine;

public class SampleCode_Static
{
    private static float value;
    public float m_value;

    /// <summary>
    /// Each new instance starts with m_value 222. The shared static value is not touched.
    /// </summary>
    public SampleCode_Static()
    {
        // 일반 멤버 변수이 변경
        m_value = 222;
    }


    // 최초 사용시점(최초 인스턴스 생성 상황)에 한번 호출된다.
    static SampleCode_Static()
    {
        // 호출순서
        // - (StaticManager관련 객체가 있다고 가정) Awake() 호출
        // - StaticManager생성자 호출
        // - (사용자 스크립트에서 처음으로 호출된 함수) PrintValue 함수 호출 

        // 이 구문은 static을 이용해서 만든 함수가 참조되어질 때 호출이 된다.
        Debug.Log("SampleCode_Static");
        // This runs only once for all instances.
        value = 10;
    }

    // static 선언
    public static void PrintValue()
    {
        Debug.Log(value);
    }

    // 멤버 함수
    public void Print()
    {
        Debug.Log(m_value);
    }
}

/*
 *  static에 대한 이해 
 *  
 *  - static이 붙어 있는 객체는 자기 소유 여야한다.  static 함수가 static 변수를 제어할 수 있다. (static Singleton 문제 참고)
 *  
 *  - static 함수에서는 일반 맴버 변수를 사용할 수 없다(불가능 하다. ) 객체를 선언한 다음 접근해야 한다.. 
 */
