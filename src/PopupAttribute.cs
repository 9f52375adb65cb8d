/*
 * PropertyAttribute that carries a fixed list of string choices, given to the constructor and
 * exposed through PopupList.
 */
using UnityEngine;

public class PopupAttribute : PropertyAttribute {
	public readonly string[] m_args = null;

	public PopupAttribute( params string [] args){
		m_args = args;
	}

	public string [] PopupList{
		get{
			return m_args;
		}
	}
}
