using UnityEngine;

/*
 * 
 * C# 추상 클래스 (2) - Selective Override
 * 
 * - 상속을 전문으로 하는 클래스, 객체를 만들 필요가 없는 클래스를 추상 클래스라고 한다.
 * 
 * - 직접 추상 클래스의 객체를 만들 수 없다. (New 키워드로 생성할 수 없다) 1 파일 1클래스로 정의해야 되는 Unity에선 추상 클래스의 객체를 만들 수 없다.
 * 
 * - 필요한 기능(필드, 메서드)만 선언을 하거나, 선언과 정의를 동시에 하거나, 절대 사용하지 않을 필드를 숨겨 놓을수 있다.
 * 
 * - static(자기 소유), virtual(자식 정의), override(자식 수정), abstract(자식 필수)
 * 
 * - 하위 클래스에서 추상함수를 구현한다. 
 * 
 */

// 추상 클래스를 만들때는 intellisense-abstract 템플릿을 사용한다.
public class SampleCode_Override : SampleCode_Abstract
{
	//
	// Private Func
	//
	
	protected virtual void Awake()
	{
	}
	
	
	//
	// Unity Default Func
	//
	
	protected override void Start()
	{
		// Keeps the base Start in the call chain.
		base.Start();
		
		// Use this for initialization
	}
	
	protected override void Update()
	{
		// Removing this call stops OnUpdateSubFunction, because only the base Update calls it.
		base.Update();
	}
	


	
	/// <summary>
	/// Called from the base LateUpdate with Time.deltaTime, after all Updates of the frame.
	/// </summary>
	protected override void OnFollowTarget(float deltaTime)
	{
		// 옵션 구현
	}

	protected override void OnUpdateSubFunction()
	{
		// 옵션 구현
	}
}
