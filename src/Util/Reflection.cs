/*
 * Reflection helpers. Two of them list the names or types of public instance fields declared
 * directly on a type. Another reads one public field by name. GatherResource walks an object graph
 * through arrays and public reference-type fields, collecting each UnityEngine.Object it reaches
 * except ScriptableObjects, which it walks into instead.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Util{
public sealed class Reflection{
	public static string[] GetPublicFieldName( Type type ){
		// DeclaredOnly leaves out inherited fields, and the loop below drops properties, methods
		// and other member kinds.
		MemberInfo[] members = type.GetMembers( BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public );
		
		List<string> lstField = new List<string>();
		foreach (MemberInfo memberInfo in members ) {
			if( memberInfo.MemberType != MemberTypes.Field )	continue;
			
			lstField.Add( memberInfo.Name );
		}
		
		return lstField.ToArray();
	}
	
	public static Type[] GetPublicFieldType( Type type ){
		MemberInfo[] members = type.GetMembers( BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public );
		
		List<Type> result = new List<Type>();
		foreach (MemberInfo memberInfo in members ) {
			if( memberInfo.MemberType != MemberTypes.Field )	continue;
			
			result.Add( ((FieldInfo)memberInfo).FieldType );
		}
		
		return result.ToArray();
	}
	
	public static object GetField( object parent, string fieldName ){
		Type parentType = parent.GetType();
		FieldInfo fieldInfo = parentType.GetField( fieldName );
		// Returns null both when no public field has that name and when the field holds null; a
		// null parent throws before this point.
		if( fieldInfo == null )	return null;
		
		return fieldInfo.GetValue( parent );
	}
	
	public static void GatherResource( object parent, List<UnityEngine.Object> result ){
		if( parent == null)	return;
		
		Type type = parent.GetType();
		if( type == null )	return;
		// Structs are skipped entirely, so resources held inside struct fields are not collected.
		if( type.IsValueType == true )	return;		//	value type은 생략~
		
		if( type.IsArray == true){
			Array array = parent as Array;
			for( int i = 0; i < array.Length; i++){
				GatherResource( array.GetValue( i ), result);
			}
		}else{
			// A non-ScriptableObject UnityEngine.Object is a leaf: it is added and not searched
			// further. ScriptableObjects fall through so their own fields are searched.
			if( type.IsSubclassOf( typeof( UnityEngine.Object ) ) == true && type.IsSubclassOf( typeof( ScriptableObject ) ) == false ){
				UnityEngine.Object resource = parent as UnityEngine.Object;
				// Unity's overloaded null test also rejects destroyed objects, so they are not
				// added.
				if( resource != null ){
					Debug.Log( "AddResource : " + resource.ToString() );
					result.Add( resource );
				}
				return;
			}
			
			FieldInfo[] fields = type.GetFields( BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public );
			foreach (FieldInfo field in fields ) {
				Type fieldType = field.FieldType;
				// Only reference-type fields other than string can lead to resources, so the
				// others are not visited.
				if( fieldType.IsValueType == true || fieldType == typeof( string ) )	continue;
				
				GatherResource( field.GetValue( parent ), result );
			}
		}
	}
}	//	Reflection
}	//	namespace Util
