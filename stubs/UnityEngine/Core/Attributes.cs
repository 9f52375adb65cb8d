// Stand-in for the Unity 4 engine (UnityEngine): the script attributes (editor hints have no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// This takes one required type only; Unity's attribute also takes two or three.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public abstract class PropertyAttribute : Attribute
	{
	}

	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name)
		{
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
