using UnityEngine;

/*
 * 
 * C# 추상 클래스
 * 
 * - 상속을 전문으로 하는 클래스, 객체를 만들 필요가 없는 클래스를 추상 클래스라고 합니다.
 * 
 * - 직접 추상 클래스의 객체를 만들 수 없다. (New 키워드로 생성할 수 없다) 1 파일 1클래스로 정의해야 되는 Unity에선 추상 클래스의 객체를 만들 수 없다.
 * 
 * - 필요한 기능(필드, 메서드)만 선언을 하거나, 선언과 정의를 동시에 하거나, 절대 사용하지 않을 필드를 숨겨 놓을수 있다.
 * 
 * - static(자기 소유), virtual(자식 정의), override(자식 수정), abstract(자식 필수)
 * 
 * - 설계단계에서 기본 구조를 만들때 사용한다.
 */



// 추상 클래스를 만들때는 intellisense-abstract 템플릿을 사용한다.

public abstract class SampleCode_Abstract : MonoBehaviour
{
	//
	// Serializable Private
	//
	
	[SerializeField] protected Transform m_target;
	
	
	
	//
	// Public
	//

	public Transform Target { get { return m_target; } }
	
	//
	// Private
	//

	// 자식에서 선언을 강제하고 구현은 하지 않는 함수를 정의한다.
	// NOTE - 함수에 시리얼라이징 속성이 이 안붙게 한다.
	// NOTE - 추상 함수에 Private 속성이 붙을수 없다. 상속을 전제로 하지 때문이다.
	protected abstract void OnFollowTarget(float deltaTime);
	protected abstract void OnUpdateSubFunction();







	// 프로젝트 이름으로 새로운 유니티 함수 체계를 만들때
	// 공용 유니티 함수는 상속관계에서 추상함수를 사용하게 하여, 각 자식에서 덮어 쓸 수 있는
	// 인터페이스을 만들어 줄 수 있다.

	protected virtual void Start()
	{
	}

	/// <summary>
	/// Overrides must call base.Update, or OnUpdateSubFunction is never reached.
	/// </summary>
	protected virtual void Update()
	{
		// 하위 Class의 Update를 추상함수(OnUpdateSubFunction()를 통해서 호출하도록 한다.
		OnUpdateSubFunction();
	}

	void FixedUpdate()
	{
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so OnFollowTarget sees the target's final
	/// position for that frame.
	/// </summary>
	void LateUpdate()
	{
		OnFollowTarget(Time.deltaTime);
	}

	void OnDrawGizmos()
	{
	}

}
