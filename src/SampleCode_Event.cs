using UnityEngine;

/// <summary>
/// Unity calls these methods by name. An empty Update, LateUpdate or FixedUpdate is still called
/// every frame.
/// </summary>
public class SampleCode_Event : MonoBehaviour {
	
	//
	// 라이프 사이클
	//


	void Awake()
	{
	}
	
	void Start()
	{
	}

	void Update()
	{
		// 프레임마다 호출, Update와 LateUpdate 사이에 비헤이버 Update, 하나의 씬에서 여러 GameObject의 Update 중에서는 우선권 없음
	}
	
	void LateUpdate()
	{
		// 프레임마다 호출, 비헤이버 Update와 비헤이버 LateUpdate 사이에 호출된다. 비헤이버의 실행순서를 조정할 수 있다.
		// Script Execution Order
	}

	/// <summary>
	/// This runs on the fixed time step, so a frame can get zero, one or several calls. With a 0.02
	/// step and a 0.05 second frame, it runs two or three times.
	/// </summary>
	void FixedUpdate()
	{
		// 프레임레이트와 물리 객체에 가해지는 힘(에너지)의 변화의 관계 때문에, 신뢰성 있는 유니티  Update보다 호출 횟수가 적다.
		// 1프레임에 FixedUpdate() 호출 수는 1프레임 발생 까지 시간(초)/유니티의 FixedDeltaTime
		// reates physics collision 
	}
	
	//
	// Editor Event
	//

	void Reset()
	{
		// Editor Only, OnValidate 함수 호출 전에 호출
		// 에디터에서 리셋 메뉴를 클릭, 혹은 설정이 가져와질 때 호출된다.
		// 주로 게임오브젝트 최초 첨부 시에 컴포넌트의 필드를 초기화 할 경우에 사용한다.
	}

	/// <summary>
	/// Never called in a build.
	/// </summary>
	void OnValidate()
	{
		// Editor Only, 논플레이 모드에서 비헤이버가 가진 변수 중 하나가 변경되었을 때,  Awake 호출 후, Reset 호출 후에 호출된다.
		// 에디터 스크립트 중에 Undo(Ctrl + Z) 호출로 변경이 발생하더라도 호춯된다.
		// 실시간으로 변수 값 변경을 에디터에서 맵핑된 런타임 비헤이버로 전이할 필요가 있을 때 이 메소드를 사용할 수 있다.
	}
	
	
	//
	// Runtime Event
	//
	
	void OnEnable()
	{
		// 비헤이버가 활성화 되어 있거나, 컴포넌트가 활성화/비활성화 되었을 때 호출, 복구시 혹은 게임오브젝트가 LIVE 상태가 될 때 비헤이버 인스턴스 마다 한번씩 호출.
		// initialize once every time an instance is 'live.'
	}
	
	void OnDisable()
	{
		// 이 비헤이버 인스턴스에 의해 액션이 삭제되거나 이 비헤이버이 Active설정이 false 될 때 또는, 이 비해어버 인스턴스가 파괴될 때 호출 됨.
		// OnDisable은 파괴 상황과 트리거에 의해(피격등)에 의한 액센의 일시적 중단등을 구분하지 못한다.
		// 제작자가 게임 오브젝트의 활성 비활성을 전환하여 제어할 수 있기 때문에 OnDisable에서는 Destory 함수 호출을 지양해야 한다. 
	}
	
	void OnDestroy()
	{
		// 비헤이버 인스턴스에 대한 마지막 프레임 호출, Editor Mode에서는 게임 오브젝트가 제거 될때 OnDestory()가 호출된다.
		// 주의 사항 - C#언어를 공부해 보면, 확정적 GC(Garbage Colloector)의 동작을 기대하지 말라는 이야기를 하곤 한다. 
		//             C#에서는 프로그래머에 따라서, 개체가 예측할 수 없는 시기에 제거 될 수 있다.
		//             Unity에서 이런 문제를 발생시키는 상황은 Game Object의 파괴시나 게임 종료시에 GC가 작동되는 상황이다.
		//             메모리 관리의 정상적인 작동을 하지 못함으로써 상당기간(약 1~2초)의 게임 프리징이 발생할 수 있다.
		//             따라서 Game Object가 기타 외부 작용물에 대하여 연결 되어 있을 때 정상적인 상호 파괴 처리를 할 수 있도록
		//             OnDestory()같은 함수로 정상적인 파괴처리가 진행되도록 해야 한다.
	}
	
	/// <summary>
	/// level is the build index of the scene that has just loaded.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		// Editor Mode에서는 Editor로부터 게임 오브젝트가 제거되고 나서 바로 호출된다
		// Runtime Mode에서는 스트립 라인을 잠시 잊고 있겠다. 
		// 씬을 전환한 다음, 씬 내의 게임 오브젝트가 존재하는 상황에서는 OnDestory()가 호출되고, 
		// 새로운 씬이 로딩을 완료하면, OnDentLevelWasLoaded()가 호출된다. OnApplicationQuit()에 의해서 레벨 로딩은 취소된다.
	}


	//
	// Runtime Event - Applicaion
	//
		
	void OnApplicationFocus(bool focusStatus)
	{
		// focusStatus는 현재의 포커스 상황을 표현, focus 되어 있으면 true, unfocus 상황이면 false.
	}

	void OnApplicationPause(bool pause)
	{
		// pause 역시 이 OnApplicationPause에서 이벤트 취급하는 상황인데, 특히 이 애플리케이션 일시정지와
		// 관련 된 상황에서 true가 설정된다.
		// 실제 게임에서는 호출되지 않기 때문에 디버깅 용으로만 사용하는 것이 좋을 듯 하다. 
	}

	void OnApplicationQuit()
	{
		// 애플리케이션 종료 이벤트를 처리하는 함수 이다.
		// 게임 오브젝트는 모두 파괴된다. 해당 게임 오브젝트의 비헤이버 OnDestory() 역시 호출된다. 그러므로
		// OnApplicationQuit()의 용도는 애플리케이션 종료 전 클라우드 저장 등을 보장해주는 용도로 사용되어진다.
		// 종료 처리 함수 이다.
	}
	

	//
	// Custom Event
	//
	
	// HUD 관리 클래스를 구분짓기 위한 이벤트
	void OnGUI()
	{
	}
	
	
	//
	// Runtime Event - GameVision Related - OnDrag* Testing Requred
	//

	// 편집모드에 의해 호출된다. 추후 사용할 수 있다. (게임 뷰의 기즈모를 만들때 사용할 수 있다.)
	void OnDrawGizmos()
	{
		// NOTE - 사용자가 간단한 쉐입을 추가할 수 있어서 편집시에 간단한 도움을 받을 수 있다.

		Gizmos.color = Color.yellow;
		// Editor only. Draws a yellow wire sphere of radius 1 around the object in the scene view.
		Gizmos.DrawWireSphere(transform.position, 1);
	}	
	
	void OnDrawGizmosSelected()
	{
		// 편집시 선통된 장면에 호출된다. 
	}	
	
	/// <summary>
	/// These two only fire when the object has a Renderer. Clearing enabled stops the per-frame
	/// calls while no camera sees it.
	/// </summary>
	void OnBecameVisible()
	{
		// 카메라와 한프레임 이상 레벨을 비추는 Renderer 를 가지는 비헤이버 인스턴스마다 O시에 한번 호출
		enabled = true;
	}	
	
	void OnBecameInvisible()
	{
		// 카메라에 한프레임이상 레벨을 비추는 Renderer를 가지는 비헤이버 인스턴스마다 X시에 한번 호출
		enabled = false;
	}
	
	/// <summary>
	/// The OnMouse calls need a Collider on this object.
	/// </summary>
	void OnMouseEnter()
	{
		// 비헤이버 인스턴스의 게임오브젝트에 있는 Collider에 대해, 마우스 커서가 들어온 상태로 처음 한번 Mouse Drag or Overlay 의 조건을 만족할 때 비헤이버 인스턴스 마다 호출
	}
	
	void OnMouseOver()
	{
		// 비헤이버 인스턴스의 게임오브젝트에 있는 Collider에 대해, 마우스 커서가 있을 때 호출, RayCast 검출
	}
	
	void OnMouseExit()
	{
		// 비헤이버 인스턴스의 게임오브젝트에 있는 Collider에 대해, 마우스 커서가 없어질 때 한번 호출, RayCast 검출
	}
	
	void OnMouseDown()
	{
		// 비헤이버 인스턴스의 게임오브젝트에 있는 Collider에 대해, 마우스 클릭이 일어날 때 호출 Mouse Drag or Overlay 조건 만족시, 입력 인스턴스 마다 한번 호출. RayCast 검출 
	}
	
	void OnMouseUp()
	{
		// 비헤이버 인스턴스의 게임오브젝트에 있는 Collider에 대해, 마우스 버튼을 놓을 때 한번 호출, Mouse Drag or Overlay 의 조건을 만족할 때 비헤이버 인스턴스 마다 호출 
	}
	
	void OnMouseDrag() 
	{
		// 비헤이버 인스턴스의 게임오브젝트에 있는 Collider에 대해, 마우스가 클릭 상태에서 움직일 때 매번 호출
	}
	
	//
	// Runtime Event - Physics Related - Testing Requred
	//	
	// collider/trigger/colider의 내게 발생하는 상황에서 사용하는 컴따옴표 상황
	void OnTriggerEnter(Collider other)
	{
		// 두 물리 객체(게임 오브젝트) 중 한 물리객체가 트리거를 가질 경우 트리거 영역에 다른 물리객체가 충돌한 충돌한 순간에만 발생
	}
	
	/// <summary>
	/// Called once per physics step for as long as the other collider stays inside the trigger.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		// 두 물리 객체(게임 오브젝트) 중 한 물리객체가 트리거를 가질 경우 트리거 영역에 다른 물리객체가 충돌한 순간에만 발생
		// Collider info : 이벤트와 충돌한 다른 물리 객체의 트리거 정보 이다.
	}
	
	void OnTriggerExit(Collider other)
	{
		// 두 물리 객체(게임 오브젝트) 중 한 물리객체가 트리거를 가질 경우 트리거 영역과 다른 물리객체가 충돌이 끝난 시점에 1회 발생.
	}
	
	/// <summary>
	/// Collision calls need a Rigidbody on at least one side and neither collider set as a trigger.
	/// </summary>
	void OnCollisionEnter(Collision info)
	{
		// 두 물리 객체 중 한 물리객체가 Rigidbody를 가지거나, 물리객체 둘간에 비트리거 영역이 만나는 순간에 발생
		// Collision info :충돌시의 물리, 스태틱 정보를 가진다.
	}
	
	void OnCollisionStay(Collision info)
	{
		// 두 물리 객체 중 한 물리객체가 Rigidbody를 가질 때 프레임마다 발생, GameObject 가 Rigidbody가 없는 Collider 만 가지고 있는 경우는 호출되지 않는다.
		// 또한 Trigger Collider 가 한번 Hit 된 경우에 OnCollisionEnter()는 호출되지 않는다. (Trigger 의 알고리즘)
		// Collision info :충돌시의 물리, 스태틱 정보를 가진다.
	}
	
	void OnCollisionExit(Collision info)
	{
		// 두 물리 객체 중 한 객체가 Rigidbody를 가질 때 Collider가 접촉하지 않게 된 순간에 발생
		// 비트리거 영역 물리객체가 완전히 빠져나간 경우 발생
		// Collision info : 충돌시의 물리, 스태틱 정보를 가진다. 
	}

	/// <summary>
	/// Only sent while a CharacterController on this object is moving with Move and touches another
	/// collider.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// 물리 객체 중 CharacterController가 다른 물리 객체로 이동할 때 발생, CharacterController에 의해 Hit 대상으로 정해진 물리 객체만 해당 함수가 발생한다.
		// ControllerColliderHit hit : CharacterController 이외에 정보 전달한 물리 객체의 정보
	}
	
	
	void OnJointBreak(float breakForce)
	{
		// 조인트 실패 이벤트의 인자 : 조인트 실패시, 조인트가 셋팅됐던 게임 오브젝트의 비헤이버의 OnJointBrake()가 조인트가 파괴되면 발생된다.
		// 어떤 종류의 결소물 등을 만들었을 때, 혹은 플레이어가 들고 있는 물품이 방출될 때 사용이 가능하다.
	}

	void OnParticleCollision(GameObject other)
	{
		// 입자에 관한 정보
	}
	
	//
	// RunTime Event - GPU Rendering Related
	//	

	void OnPreCull()
	{
		// 비헤이버 인스턴스에게 카메라가 컬을 시작하기 전에 호출
	}
	
	/// <summary>
	/// OnPreRender, OnPostRender and OnRenderImage are only called on an object with a Camera.
	/// </summary>
	void OnPreRender()
	{
		// 비헤이버 인스턴스에게 카메라로부터 렌더링이 시작되기 전에, 호출 
	}	
	
	void OnPostRender()
	{
		// 비헤이버 인스턴스에게 카메라로부터 렌더링이 끝날때 호출 (Camera.Render 요청후) 
	}	
	
	
	
	void OnRenderObject()
	{
		// - Deffered Lightning Path에서 가장 마지막에 렌더링 되는 물체들에 대한 부가적인 Rendering을 걸고 싶을 떄 사용한다.
	}	
	
	/// <summary>
	/// Called once for each camera that will render this object's Renderer.
	/// </summary>
	void OnWillRenderObject()
	{
		// OnRenderObject 바로 잎에 호출.
		// 각 카메라는 처음으로 보이는 Render에 대한 OnWillRenderObject를 호출시킨다.
	}
	
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// 이미지 효과를 얻고자 하는 카메라에 이 함수를 사용할 수 있다.
		// source 랜더 텍스처로 화면 효과를 구현한 다음에 destination 랜더 텍스처에 출력한다.
		Graphics.Blit(source, destination);
	}
  
  	
  	/// <summary>
  	/// Only called when IK Pass is on for an Animator layer. layerIndex names that layer.
  	/// </summary>
  	void OnAnimatorIK(int layerIndex)
  	{
  		// (사용사례가 없음.)
  	}
  	
  	/// <summary>
  	/// While this method exists, the Animator no longer applies root motion by itself. Any movement
  	/// from the animation has to come from this method.
  	/// </summary>
  	void OnAnimatorMove()
  	{
  		// 게임 오브젝트에 Animator 컴포넌트가 부착되었을 때 사용하는 특수 이벤트 
  		// 캐릭터의 이동 경로(중력 적용 어부)를 변경하는 등의 사용 가능
	  }
	
	
	//
	//	Add OnMessage (With NGUI)
	//

	
	void OnLocalize()
	{
		// NGUI언어 변경시 처리 명령, SendMessage()로 호출된다.
	}
	



	
	// 자판 입력 변화 발생 이벤트
	void OnUpdateUI()
	{
	}
	

	// 선택하거나 변경하다
	void OnPlayerSelected(GameObject player)
	{
	}
	
	// 레벨 변경 이벤트
	void OnChangeLevel(int level, bool bSilence)
	{
	}	
	
	// 캐릭터 사망 이벤트
	void OnCharDied()
	{
	}
	
	
	
}


/*
 * 
 * SendMessage() method with no any parameters. (Ex>  gameObject.SendMessage("OnChangeANDROID");

Because in script, the event function has parameters (such as go, expanded, select etc.), 
	so use SendMessage(method, variable or others) with the parameter back to Call back.

Besides, the OnChange…event cannot be suit for situation. For example, if you use OnChangeGameWidget to call back. 
	In any case, 
	OnChangeGameWidget falls into the condition

	if (window == "Game") you will get no return.* 


 */
