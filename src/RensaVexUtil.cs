/*
 * Static helpers for a Unity project, split across two classes that share no state. RensaVexUtil
 * covers hashing, timestamped logging, reflection-based deep copy, file and XML persistence,
 * hierarchy search and activation, blocking web fetches and small math. UtilOld covers scene
 * loading, coroutine-driven web requests and text dumps of engine settings. Several generic
 * helpers build on each other: AddChild<T> uses AddChild and GetName<T>, FindChildComponent and
 * SetActiveChild rely on the recursive FindChild, and GetTextureFromUrl goes through GetUrl and
 * Wait. XML written by SerializeObject is read back by DeserializeObject<T> with the same type.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using UnityEngine;

public class RensaVexUtil
{
	public static int		NewGuid()
	{
		 // Keeps the first 8 hex digits of a new GUID. Convert.ToInt32 with base 16 reads them as
		 // two's complement, so values from 80000000 up are negative; for example, ffffffff gives
		 // -1.
		 return Convert.ToInt32(Guid.NewGuid().ToString("N").Substring(0, 8), 16);
	}
	public static string	EncodingBytes(byte[] data)
	{
		// Decodes as UTF-7. EncodingString is the inverse, so a string survives a round trip
		// through the two methods.
		return UTF7Encoding.UTF7.GetString(data);
	}
	public static byte[]	EncodingString(string data)
	{
		return UTF7Encoding.UTF7.GetBytes(data);
	}
	
	public static string	Clock
	{
		get
		{
			DateTime now = DateTime.Now;
			// Uses local time. Hour, minute and second are zero-padded to two digits, but
			// milliseconds are not: 9:05:03 with 7 ms gives 09, 05, 03 and 7 between the literal
			// separators.
			return string.Format("{0:D2}시{1:D2}분{2:D2}.{3}", 
			now.Hour, 
			now.Minute, 
			now.Second, 
			now.Millisecond);
		}
	}
	public static string MD5HashString(string text)
	{
		MD5 md5 = MD5.Create();
				
		// The digest of the UTF-8 bytes is 16 bytes long, so the result is always 32 lowercase hex
		// characters, two per byte.
		byte[] hashValue = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		
		StringBuilder sb = new StringBuilder();

		for(int i=0; i<hashValue.Length; i++)
			sb.Append(hashValue[i].ToString("x2"));

		return sb.ToString();
	}

	public static int MD5HashInt(string text)
	{
		MD5 md5 = MD5.Create();
				
		byte[] hashValue = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		
		StringBuilder sb = new StringBuilder();

		for(int i=0; i<hashValue.Length; i++)
			sb.Append(hashValue[i].ToString("x2"));

		// Only the first 4 digest bytes (8 hex digits) survive, and they are read as a signed int.
		// The result can therefore be negative, and different strings can map to the same value.
		return Convert.ToInt32(sb.ToString().Substring(0, 8), 16);
	}
	

	public static void Log(object message) { UnityEngine.Debug.Log(message); }
	/// <summary>
	/// Each entry starts with the local Clock time followed by "&gt; ".
	/// </summary>
	public static void Logt(object message) { UnityEngine.Debug.Log(Clock + "> " + message); }
	public static void LogError(object message) { UnityEngine.Debug.LogError(message); }	
	
	
	public static void Swap<T>(ref T a, ref T b) 
	{
		// Both arguments are passed by ref, so they must be assignable variables of the same type.
		T t = b;
		b = a;
		a = t;		
	}
	/// <summary>
	/// 일일이 카피, 배열, 클래스 다 들어가므로 시간이 오래 걸림.. reflection 이라서..
	/// </summary>
	public static object		DeepCopy(object obj)
	{
		// Null maps to null. Value types and strings are returned as they are, so reference fields
		// inside a struct stay shared with the source.
		if (obj == null) return null;

		Type type = obj.GetType();

		if (type.IsValueType || type == typeof(string)) 
			return obj;

		else if (type.IsArray)
		{
			Type elementType = type.GetElementType();
			Array array = obj as Array;
			// The new array has the same element type and length and is filled by recursing on
			// each element, so nested arrays and objects are copied as well.
			Array copied = Array.CreateInstance(elementType, array.Length);
			
			for (int i = 0; i < array.Length; i++) 
				copied.SetValue(DeepCopy(array.GetValue(i)), i);
			
			return Convert.ChangeType(copied, obj.GetType());
		}
		else if (type.IsClass) 
		{
			// Activator.CreateInstance needs a public parameterless constructor and throws without
			// one. Types that are neither arrays nor classes, such as interfaces, reach the
			// ArgumentException at the end.
			object toret = Activator.CreateInstance(obj.GetType());

			// Copies only instance fields. GetFields does not return private fields declared in
			// base classes, so in the copy those keep whatever the constructor set.
			FieldInfo[] fields = type.GetFields( BindingFlags.Public | 
			                                                BindingFlags.NonPublic | 
			                                                BindingFlags.Instance
			                                                );
			
			
			foreach (FieldInfo field in fields)
			{				
				object fieldValue = field.GetValue(obj);
				// A null field is skipped, so the copy keeps the constructor's value for it rather
				// than null.
				if (fieldValue == null) continue;				
				
				field.SetValue(toret, DeepCopy(fieldValue));
			}
			
			return toret;
		}
		else 
			throw new ArgumentException("Unknown type");
	}	
	
	/// <summary>
	/// 파일 생성
	/// </summary>
	public static bool	CreateFile(string fileName, byte[] bytes)
	{	
		// A bare file name has an empty directory part, which means the current directory, so no
		// folder is created.
		string folder = Path.GetDirectoryName(fileName);
		
		// 폴더 없으면 생성..
		if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
		{
			Debug.Log("CreateDirectory : " + folder);
			Directory.CreateDirectory(folder);
		}		
		
		// 파일 생성
		Debug.Log("CreateFile : " + fileName);
		// FileMode.Create truncates an existing file, so a failed write leaves it empty or
		// partial. A null byte array fails inside the try and yields false. Errors from creating
		// the folder or opening the file are not caught and reach the caller.
		using(FileStream fs = File.Open(fileName, FileMode.Create))
		{					
			try
			{
				fs.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e)
			{
				// Only write failures are caught. They are logged as warnings and reported as false.
				Debug.LogWarning(e);
				return false;
			}
			finally
			{
				fs.Close();
			}
		}
		return true;
	}
	
	
	
	
	public static void	SerializeObject(object obj, string fileName)
	{
		// The runtime type of obj chooses the serializer, so a derived object is written as
		// itself. A null obj throws here, before the try.
		Debug.Log("SerializeObject <" + obj.GetType().ToString() + "> : " + fileName);		
		
		// Serialized in memory first, so a failed Serialize leaves the file as it was and throws.
		using (MemoryStream ms = new MemoryStream())
		using (StreamWriter sw = new StreamWriter(ms, Encoding.UTF8))
		{
			try
			{
				XmlSerializerNamespaces xmlSN = new XmlSerializerNamespaces();
                // Mapping an empty prefix to the empty namespace stops XmlSerializer from adding
                // xsi and xsd declarations to the root element.
                xmlSN.Add(string.Empty, string.Empty);
                XmlSerializer xmlSer = new XmlSerializer(obj.GetType());
                xmlSer.Serialize(sw, obj, xmlSN);	                
                // The writer buffers its output, so it must be flushed before ms.ToArray or the
                // end of the XML would be missing. The bytes begin with the UTF-8 byte order mark.
                sw.Flush();
                File.WriteAllBytes(fileName, ms.ToArray());
			}
			catch(Exception e)
			{
				Debug.LogWarning(e);
				// The bare throw keeps the original stack trace. DeserializeObject, by contrast,
				// swallows its errors.
				throw;
			}
			finally
			{
				sw.Close();
				ms.Close();
			}
		}
	}


	public static T		DeserializeObject<T>(string fileName)
	{		
		// A missing file only triggers a warning. Callers get default(T), which is null for
		// reference types, and must check for it.
		if (!File.Exists(fileName))
		{
			Debug.LogWarning(string.Format("File({0}) does not exists", fileName));
			return default(T);
		}
		
		using (FileStream fs = File.Open(fileName, FileMode.Open))
		using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
		{
			try
			{
				XmlSerializer xmlSer = new XmlSerializer(typeof(T));
				XmlReaderSettings settings = new XmlReaderSettings();
				// With no resolver, external DTDs and entities referenced by the file are not
				// fetched.
				settings.XmlResolver = null;
				XmlReader reader = XmlReader.Create(sr, settings);
				object obj = xmlSer.Deserialize(reader);
				// The cast holds because the serializer was built for typeof(T).
				return (T)obj;				
			}
			catch(Exception e)
			{
				// Malformed XML or a root element that doesn't match T ends up here and returns
				// default(T). Failures from File.Open happen outside the try and propagate.
				Debug.LogWarning(e);
			}
			finally
			{
				sr.Close();
				fs.Close();
			}
		}
		return default(T);
	}	
			
    public static GameObject AddChild(GameObject parent)
    {
        // The object is created at the scene root. With a null parent it stays there, with a
        // default transform and layer.
        GameObject go = new GameObject();

        if (parent != null)
        {
            Transform t = go.transform;
            // Setting parent keeps the world pose, so local position, rotation and scale are reset
            // afterwards to place the child exactly at the parent's origin.
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // The clone keeps the prefab's name with Unity's "(Clone)" suffix. Only its transform and
        // layer are adjusted under the parent.
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;

        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
    
    
	/// <summary>
	/// 자식 추가
	/// </summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {              
        // The child is named after the component via GetName. The method returns the new
        // component, not the GameObject.
        GameObject go = AddChild(parent);        
        go.name = GetName<T>();
        return go.AddComponent<T>();
    }
        
    public static void  DestroyChildImmediate(GameObject parent)
    {
		// Always takes child 0. DestroyImmediate removes the child at once, so childCount drops on
		// every pass and the loop ends when no children remain.
		while(parent.transform.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(parent.transform.GetChild(0).gameObject);
		}        	    	    	
    }
    
	public static string    GetName<T>() where T : Component
	{
        // ToString gives the namespace-qualified name. Only one prefix is removed, so
        // UnityEngine.UI.Button becomes UI.Button, and types in other namespaces keep their
        // namespace.
        string fullName = typeof(T).ToString();
        
        // UIButton -> Button
        if (fullName.StartsWith("UI"))
            fullName = fullName.Substring(2);
        
        // UnityEngine.Transform -> Transform
        else if (fullName.StartsWith("UnityEngine."))
            fullName = fullName.Substring(12);

		return fullName;
	}
    
    
    /// <summary>
    /// 씬에서 컴포넌트 찾기
    /// </summary>
    public static T FindComponent<T>() where T : Component
    {
        // FindObjectOfType returns one active loaded object of type T, with no rule for which one
        // when several exist.
        T comp = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
        if (comp == null)
        {
            Debug.LogWarning("해당 이름의 게임 오브젝트를 찾을수 없습니다 : " + typeof(T).ToString());
            return null;
        }
        return comp;
    }

    public static T FindChildComponent<T>(GameObject start, string gameObjectName) where T : Component
    {
        GameObject go = FindChild(start, gameObjectName);
        if (go == null)
        {
            Debug.Log("cannot find - start : " + start.name + " / " + gameObjectName);
            return null;
        }
        // If the child exists but has no T, this returns null without logging anything.
        return go.GetComponent<T>();
    }

    public static Transform FindChild(Transform t, string name)
    {
        // Transform.FindChild looks only at direct children, though a slash-separated path can
        // reach deeper. The search recurses into each child in order only when that fails, so a
        // deep match under an earlier child wins over a shallow one under a later child. t itself
        // is never compared.
        Transform found = t.FindChild(name);
        if (found != null)
            return found;

        for (int i = 0; i < t.childCount; i++)
        {
            found = FindChild(t.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static GameObject FindChild(GameObject parent, string name)
    {
        Transform t = parent.transform;
        t = FindChild(t, name);
        if (t != null)
            return t.gameObject;
        return null;
    }

    public static T FindComponentInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;

        // Checks go first, then climbs one parent at a time. It returns the nearest match, or null
        // once the root has been passed.
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            Transform t = go.transform.parent;
            while (t != null && comp == null)
            {
                comp = t.gameObject.GetComponent<T>();
                t = t.parent;
            }
        }
        return comp;
    }

    public static T FindComponent<T>(string gameObjectName, bool includeInactive = false) where T : Component
    {
        // GameObject.Find sees only active objects, so includeInactive affects only what lies
        // below an active root. The root's own components are included, and the first one in the
        // array is returned.
        GameObject go = GameObject.Find(gameObjectName);
        if (go == null)
        {
            Debug.LogWarning("해당 이름의 게임 오브젝트를 찾을수 없습니다 : " + gameObjectName);
            return null;
        }
        T[] comps = go.GetComponentsInChildren<T>(includeInactive);
        return comps.Length > 0 ? comps[0] : null;
    }

    public static T[] GetComponentsInChildren<T>(string gameObjectName, bool includeInactive = false) where T : Component
    {
        // A null result means no active object with this name was found.
        GameObject go = GameObject.Find(gameObjectName);
        if (go == null)
        {
            Debug.LogWarning("해당 이름의 게임 오브젝트를 찾을수 없습니다 : " + gameObjectName);
            return null;
        }

        T[] comps = go.GetComponentsInChildren<T>(includeInactive);
        if (comps == null)
            Debug.LogWarning("해당 이름의 컴포넌트를 찾을수 없습니다 : " + typeof(T).ToString());
        return comps;
    }

    public static void SetActive(GameObject go, bool state)
    {
        // Sets activeSelf on the object and on every descendant, so children that were disabled
        // individually are switched as well.
        if (state)
            Activate(go.transform);
        else
            Deactivate(go.transform);
    }

    public static void SetActiveChild(GameObject go, bool state)
    {
        // Each direct child's whole subtree is switched, while go itself is left unchanged.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (state)
                Activate(go.transform.GetChild(i));
            else
                Deactivate(go.transform.GetChild(i));
        }
    }

    public static void SetActiveChild(GameObject parent, string childName, bool state)
    {
        // The name is searched recursively below the parent, not just among its direct children.
        GameObject child = FindChild(parent, childName);
        if (child != null)
            SetActive(child, state);
        else
            Debug.LogWarning("SetActiveChild can't find : " + childName);
    }

    public static void Activate(Transform t)
    {
        // Parents are switched on before their children, while Deactivate switches children off
        // before their parent.
        t.gameObject.SetActive(true);

        for (int i = 0, imax = t.childCount; i < imax; i++)
        {
            Transform child = t.GetChild(i);
            Activate(child);
        }
    }

    public static void Deactivate(Transform t)
    {
        for (int i = 0, imax = t.childCount; i < imax; i++)
        {
            Transform child = t.GetChild(i);
            Deactivate(child);
        }

        t.gameObject.SetActive(false);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        // Assigns the layer to go and recursively to every descendant.
        go.layer = layer;

        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; i++)
        {
            Transform child = t.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }

    public static int RandomRange(int min, int max)
    {
        // Unity's integer Random.Range excludes max, so adding 1 makes both ends inclusive. For
        // example, (1, 3) calls Range(1, 4) and yields 1, 2 or 3.
        if (min == max)
            return min;
        return UnityEngine.Random.Range(min, max + 1);
    }

    public static void Broadcast(string funcName)
    {
        // Every active loaded GameObject receives the message, and DontRequireReceiver silently
        // passes over objects without a matching method. Unity's == treats destroyed objects as
        // null, so objects destroyed by an earlier receiver are skipped.
        GameObject[] gos = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (int i = 0, imax = gos.Length; i < imax; i++)
        {
            if (gos[i] != null)
                gos[i].SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void Broadcast(string funcName, object param)
    {
        GameObject[] gos = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (int i = 0, imax = gos.Length; i < imax; i++)
        {
            if (gos[i] != null)
                gos[i].SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static bool IsChild(Transform parent, Transform child)
    {
        if (parent == null || child == null)
            return false;

        // The walk starts at child itself, so IsChild(t, t) is true. A null on either side gives
        // false.
        while (child != null)
        {
            if (child == parent)
                return true;
            child = child.parent;
        }
        return false;
    }

    public static bool Wait(WWW www, int maxWaitTick)
    {
        // Spins on the calling thread without yielding until the request is done, an error appears
        // or maxWaitTick milliseconds pass. A timeout and an error both return false.
        int startTick = Environment.TickCount;
        while (!www.isDone)
        {
            if (Environment.TickCount > startTick + maxWaitTick)
                return false;

            if (www.error != null && www.error.Length != 0)
                return false;
        }

        // Checked again after the loop because a request can finish with an error between checks,
        // or be done before the loop starts.
        if (www.error != null && www.error.Length != 0)
            return false;

        Debug.Log("WWW Wait Success [" + www.url + "]");
        return true;
    }

    public static WWW GetUrl(string url, int maxWaitTick = 5000)
    {
        // Percent escapes are decoded as UTF-8 before the WWW is created.
        string unescapedUrl = WWW.UnEscapeURL(url, Encoding.UTF8);
        Debug.Log(" WWW.UnEscapeURL : " + unescapedUrl);

        WWW www = new WWW(unescapedUrl);
        if (!Wait(www, maxWaitTick))
        {
            if (www.error != null)
                Debug.Log("ERROR : " + www.error);
            // A timeout and an error both give null. Only error text is logged.
            return null;
        }
        return www;
    }

    public static Texture2D GetTextureFromUrl(string url, int maxWaitTick = 5000)
    {
        WWW www = GetUrl(url, maxWaitTick);
        if (www == null)
            return null;
        // Blocks for up to maxWaitTick milliseconds and returns null if the fetch fails.
        return www.texture;
    }

    public static void ClearTexture(Texture2D texture, Color color)
    {
        if (texture == null)
            return;

        // The texture must be readable by script. Each pixel is set one at a time, then
        // Apply(true) recalculates mipmaps and uploads the result.
        int width = texture.width;
        int height = texture.height;
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
                texture.SetPixel(x, y, color);
        }
        texture.Apply(true);
    }

    public static Vector3 LinearInterpolation(Vector3 a, Vector3 b, float ratio)
    {
        // Not clamped, so a ratio outside 0..1 extrapolates. For example, a = 2, b = 6 and ratio =
        // 0.25 give (6 - 2) * 0.25 + 2 = 3.
        return (b - a) * ratio + a;
    }

    public static float LinearInterpolation(float a, float b, float ratio)
    {
        return (b - a) * ratio + a;
    }

    public static int GetTickCount()
    {
        // Milliseconds since the system started, as an int.
        return Environment.TickCount;
    }
}



/// <summary>
/// GetWWW and PostWWW call StartCoroutine, so they need an instance on an active GameObject. The
/// remaining members are static.
/// </summary>
public class UtilOld: MonoBehaviour
{
	/// <summary>
	/// 부모-자식 관계를 세팅
	/// </summary>
	public static void SetChild(GameObject parentGameObject, GameObject childGameObject)
	{
		// Assigning transform.parent keeps the child's world position, rotation and scale.
		childGameObject.transform.parent = parentGameObject.transform;
	}
	
	/// <summary>
	/// 씬 로드
	/// </summary>
	static public void LoadScene(string sceneName, bool additive, bool async)
	{
		//Only the Pro version of the player supports asynchronous level loading.
		if (!Application.HasProLicense()) async = false;

		// Additive loading keeps the current scene's objects. The async operation is not returned,
		// so callers cannot wait on it.
		if (additive == true )
		{
			if (async == true ) Application.LoadLevelAdditiveAsync (sceneName);
			else Application.LoadLevelAdditive (sceneName);
		}
		else
		{
			if (async == true ) Application.LoadLevelAsync (sceneName);
			else Application.LoadLevel (sceneName);
		}
	}



	/// <summary>
	/// 씬 로드
	/// </summary>
	static public void LoadScene(int sceneIndex, bool additive, bool async)
	{
		//Only the Pro version of the player supports asynchronous level loading.
		if (!Application.HasProLicense()) async = false;

		// Same branching as the string overload, using a build index instead of a scene name.
		if (additive == true )
		{
			if (async == true ) Application.LoadLevelAdditiveAsync (sceneIndex);
			else Application.LoadLevelAdditive (sceneIndex);
		}
		else
		{
			if (async == true ) Application.LoadLevelAsync (sceneIndex);
			else Application.LoadLevel (sceneIndex);
		}
	}


	public WWW GetWWW(string url)
    {
		WWW www = new WWW(url);
		// Returns before the request finishes, and the coroutine only logs the result. Callers
		// have to poll isDone or yield on the returned WWW themselves.
		StartCoroutine(WaitForRequest(www));

		return www;
    }

    public WWW PostWWW(string url, Dictionary<string, string> post) 
    { 
        WWWForm form = new WWWForm();
        foreach(KeyValuePair<string, string> post_arg in post) 
        { 
            // Each dictionary entry becomes one form field, and a WWW built with a form is sent as
            // a POST.
            form.AddField(post_arg.Key, post_arg.Value); 
        } 
        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www));
		return www;
    }

	private IEnumerator WaitForRequest(WWW www)
	{
		// Yielding a WWW resumes the coroutine once the request has finished.
		yield return www;
		
		// check for errors
		if (www.error == null) 
			Debug.Log("WWW Ok!: " + www.text);
		else 
			Debug.Log("WWW Error: " + www.error); 
	}

	public static void  DestroyChildImmediate(GameObject parent)
    {
		// Index 0 each pass works because DestroyImmediate detaches the child at once.
		while(parent.transform.childCount > 0)
		{
			GameObject.DestroyImmediate(parent.transform.GetChild(0).gameObject);
		}        	    	    	
    }
    
    /// <summary>
    /// Only direct children change. Grandchildren keep their own activeSelf, unlike
    /// RensaVexUtil.SetActiveChild, which recurses.
    /// </summary>
    public static void SetActiveChild(GameObject parent, bool active)
    {
    	for(int i=0; i < parent.transform.childCount; i++)
    	{
    		parent.transform.GetChild(i).gameObject.SetActive(active);
    	}
    }
    
    public static void SetActiveToggleChild(GameObject parent)
    {
    	for(int i=0; i < parent.transform.childCount; i++)
    	{
    		GameObject child = parent.transform.GetChild(i).gameObject;
    		
    		// Each direct child flips its own state, so a mix of active and inactive children
    		// stays mixed but inverted.
    		child.SetActive(!child.activeSelf);
    	}
    }
    
    /// <summary>
	///Engine에서 전달해주는 정보를 반환		
	/// </summary>
	/// <returns>
	/// The system information.
	/// </returns>
	public static string GetSystemInformation()
   	{
   		// Each entry is a "name : value" line, placed after a header and a blank line.
   		string infoStr = "[System Information]\n\n";
   			
   		infoStr += "deviceName : "					+ SystemInfo.deviceName.ToString()								+ "\n";
   		infoStr	+= "deviceModel : "					+ SystemInfo.deviceModel.ToString()								+ "\n";
		infoStr	+= "deviceType : "					+ SystemInfo.deviceType.ToString()								+ "\n";
		infoStr	+= "deviceUniqueIdentifier : "		+ SystemInfo.deviceUniqueIdentifier.ToString()					+ "\n";
		infoStr	+= "graphicsDeviceID : "			+ SystemInfo.graphicsDeviceID.ToString()						+ "\n";
		infoStr	+= "graphicsDeviceName : "			+ SystemInfo.graphicsDeviceName.ToString()						+ "\n";
		infoStr	+= "graphicsDeviceVendor : "		+ SystemInfo.graphicsDeviceVendor.ToString()					+ "\n";
		infoStr	+= "graphicsDeviceVendorID : "		+ SystemInfo.graphicsDeviceVendorID.ToString() 					+ "\n";
		infoStr	+= "graphicsDeviceVersion : "		+ SystemInfo.graphicsDeviceVersion.ToString() 					+ "\n";
		infoStr	+= "graphicsMemorySize : "			+ SystemInfo.graphicsMemorySize.ToString()						+ "\n";
		infoStr	+= "graphicsPixelFillrate : "		+ SystemInfo.graphicsPixelFillrate.ToString() 					+ "\n";
		infoStr	+= "graphicsShaderLevel : "			+ SystemInfo.graphicsShaderLevel.ToString() 					+ "\n";
		infoStr	+= "maxTextureSize : "				+ SystemInfo.maxTextureSize.ToString() 							+ "\n";
		infoStr	+= "npotSupport : "					+ SystemInfo.npotSupport.ToString() 							+ "\n";
		infoStr	+= "operatingSystem : "				+ SystemInfo.operatingSystem.ToString() 						+ "\n";
		infoStr	+= "processorCount : "				+ SystemInfo.processorCount.ToString() 							+ "\n";
		infoStr	+= "processorType : "				+ SystemInfo.processorType.ToString() 							+ "\n";
		infoStr	+= "supportedRenderTargetCount : "	+ SystemInfo.supportedRenderTargetCount.ToString() 				+ "\n";
		infoStr	+= "supports3DTextures : "			+ SystemInfo.supports3DTextures.ToString() 						+ "\n";
		infoStr	+= "supportsAccelerometer : "		+ SystemInfo.supportsAccelerometer.ToString() 					+ "\n";
		infoStr	+= "supportsComputeShaders : "		+ SystemInfo.supportsComputeShaders.ToString() 					+ "\n";
		infoStr	+= "supportsGyroscope : "			+ SystemInfo.supportsGyroscope.ToString() 						+ "\n";
		infoStr	+= "supportsImageEffects : "		+ SystemInfo.supportsImageEffects.ToString() 					+ "\n";
		infoStr	+= "supportsInstancing : "			+ SystemInfo.supportsInstancing.ToString() 						+ "\n";
		infoStr	+= "supportsLocationService : "		+ SystemInfo.supportsLocationService.ToString() 				+ "\n";
		infoStr	+= "supportsRenderTextures : "		+ SystemInfo.supportsRenderTextures.ToString() 					+ "\n";
		infoStr	+= "supportsShadows : "				+ SystemInfo.supportsShadows.ToString() 						+ "\n";
		infoStr	+= "supportsStencil : "				+ SystemInfo.supportsStencil.ToString() 						+ "\n";
		infoStr	+= "supportsVertexPrograms : "		+ SystemInfo.supportsVertexPrograms.ToString() 				+ "\n";
		infoStr	+= "supportsVibration : "			+ SystemInfo.supportsVibration.ToString() 						+ "\n";
		infoStr	+= "systemMemorySize : "			+ SystemInfo.systemMemorySize.ToString() 						+ "\n";
  	    		
   		return infoStr; 
   	}
   	
   	/// <summary>
   	/// qulity setting 값을 반환함.
   	/// </summary>
   	/// <returns>
   	/// The quality information.
   	/// </returns>
   	public static string GetQualityInformation()
   	{
   		string infoStr = "[Quality Information]\n\n";
   		
   		// The current level's index selects its display name from QualitySettings.names.
   		infoStr +=	"QualityLevel : "			+ QualitySettings.names[QualitySettings.GetQualityLevel()]	+ "\n";					
  		infoStr +=	"VSyncCount : " 			+ QualitySettings.vSyncCount.ToString()						+ "\n";
		infoStr +=	"PixelLightCount : " 		+ QualitySettings.pixelLightCount.ToString()					+ "\n";
		infoStr +=	"AntiAliasing : " 			+ QualitySettings.antiAliasing.ToString()						+ "\n";
		infoStr +=	"AnisotropicFiltering : " 	+ QualitySettings.anisotropicFiltering.ToString()				+ "\n";
		infoStr +=	"ShadowCascades : " 		+ QualitySettings.shadowCascades.ToString()						+ "\n";
		infoStr +=	"ShadowDistance : " 		+ QualitySettings.shadowDistance.ToString()						+ "\n";
		infoStr +=	"ShadowProjection : " 		+ QualitySettings.shadowProjection.ToString()					+ "\n";
		infoStr +=	"DesiredColorSpace : " 		+ QualitySettings.desiredColorSpace.ToString()					+ "\n";
		infoStr +=	"MasterTextureLimit : " 	+ QualitySettings.masterTextureLimit.ToString()					+ "\n";
		infoStr +=	"MaxQueuedFrames : " 		+ QualitySettings.maxQueuedFrames.ToString()					+ "\n";
		infoStr +=	"SoftVegetation : " 		+ QualitySettings.softVegetation.ToString()						+ "\n";
		infoStr +=	"ParticleRaycastBudget : " 	+ QualitySettings.particleRaycastBudget.ToString()				+ "\n";
		infoStr +=	"MaximumLODLevel : " 		+ QualitySettings.maximumLODLevel.ToString()					+ "\n";
		infoStr +=	"LodBias : " 				+ QualitySettings.lodBias.ToString()							+ "\n";
   		
   		return infoStr;
   	}
   	
   	/// <summary>
   	/// render setting 값을 반환함.
   	/// </summary>
   	/// <returns>
   	/// The render setting information.
   	/// </returns>
   	public static string GetRenderSettingInformation()
   	{
   	    string infoStr = "[Render Setting Information]\n\n";
   		
  		infoStr +=	"ambientLight : "		+ RenderSettings.ambientLight.ToString()		+ "\n";
       	infoStr +=	"flareStrength : "		+ RenderSettings.flareStrength.ToString()		+ "\n";
       	infoStr +=	"fog : "				+ RenderSettings.fog.ToString()					+ "\n";
       	infoStr +=	"fogColor : "			+ RenderSettings.fogColor.ToString()			+ "\n";
       	infoStr +=	"fogDensity : "			+ RenderSettings.fogDensity.ToString()			+ "\n";
       	infoStr +=	"fogEndDistance : "		+ RenderSettings.fogEndDistance.ToString()		+ "\n";
       	infoStr +=	"fogMode : "			+ RenderSettings.fogMode.ToString()				+ "\n";
       	infoStr +=	"fogStartDistance : "	+ RenderSettings.fogStartDistance.ToString()	+ "\n";
		infoStr +=	"haloStrength : "		+ RenderSettings.haloStrength.ToString()		+ "\n";
		
   		return infoStr;
   	}
   	
   	/// <summary>
   	/// profiler 값을 반환함.
   	/// </summary>
   	/// <returns>
   	/// The profiler information.
   	/// </returns>
   	public static string GetProfilerInformation()
   	{
   		string infoStr = "[Profiler Information]\n\n";
   		
  		// The memory figures are byte counts as reported by Profiler.
  		infoStr +=	"enableBinaryLog : "				+ Profiler.enableBinaryLog.ToString()					+ "\n";
    	infoStr +=	"enabled : "						+ Profiler.enabled.ToString()							+ "\n";
    	infoStr +=	"supported : "						+ Profiler.supported.ToString()							+ "\n";
    	infoStr +=	"usedHeapSize : "					+ Profiler.usedHeapSize.ToString()						+ "\n";
    	infoStr +=	"GetMonoHeapSize : "				+ Profiler.GetMonoHeapSize().ToString()					+ "\n";
    	infoStr +=	"GetMonoUsedSize : "				+ Profiler.GetMonoUsedSize().ToString()					+ "\n";
    	infoStr +=	"GetTotalAllocatedMemory : "		+ Profiler.GetTotalAllocatedMemory().ToString()			+ "\n";
    	infoStr +=	"GetTotalReservedMemory : "			+ Profiler.GetTotalReservedMemory().ToString()			+ "\n";
		infoStr +=	"GetTotalUnusedReservedMemory : "	+ Profiler.GetTotalUnusedReservedMemory().ToString()	+ "\n";
   		
   		return infoStr;
   	}
   	
   	/// <summary>
   	/// RaycastHit 값을 반환함.
   	/// </summary>
   	/// <returns>
   	/// The raycast hit information.
   	/// <param name='hit'>
   	/// Hit.
   	/// </param>
   	/// </returns>
   	public static string GetRaycastHitInformation(RaycastHit hit)
   	{
   		// collider and transform are read without a null check, so hit must come from a raycast
   		// that struck something; only rigidbody is guarded. Labels are joined to their values with
   		// no separator.
   		string infoStr = "\n[RaycastHit Information]\n\n";
   		
   		infoStr += "barycentricCoordinate"	+ hit.barycentricCoordinate.ToString()	+ "\n";
   		infoStr += "collider"				+ hit.collider.ToString()				+ "\n";
   		infoStr += "distance"				+ hit.distance.ToString()				+ "\n";
   		infoStr += "lightmapCoord"			+ hit.lightmapCoord.ToString()			+ "\n";
   		infoStr += "normal"					+ hit.normal.ToString()					+ "\n";
   		infoStr += "point"					+ hit.point.ToString()					+ "\n";
   		infoStr += "rigidbody"				+ (hit.rigidbody != null ? hit.rigidbody.ToString() : "null")	+ "\n";
   		infoStr += "textureCoord"			+ hit.textureCoord.ToString()			+ "\n";
   		infoStr += "textureCoord2"			+ hit.textureCoord2.ToString()			+ "\n";
   		infoStr += "transform"				+ hit.transform.ToString()				+ "\n";
   		infoStr += "triangleIndex"			+ hit.triangleIndex.ToString()			+ "\n";
   		
   		return infoStr;
   	}
   	
   	//check NullRef
    public string CheckToString(ref UnityEngine.Object obj)
    {
        // Unity's == treats destroyed objects as null, so a destroyed object yields "null" instead
        // of throwing.
        if(obj == null)
            return "null";
        return obj.ToString();
        
    }

}
