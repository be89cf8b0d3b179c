/*
 * Provides file helpers for the save XML and for copying bundled data files from streaming assets
 * into the edition path. One instance persists across scenes as current. On Android the copy runs
 * as a coroutine that reads the file through WWW, while other platforms use File.Copy at once.
 * Both paths finish a successful copy by setting TAMCXML.fileCopied and calling
 * TAMCXML.OnFileCopied.
 */
using UnityEngine;
using System.IO;
using System.Xml.Linq;
using System.Collections;


using System.Xml.XPath;
public class FENBENEXUniIO : MonoBehaviour {

	
	public static FENBENEXUniIO current;
	
	void Awake () 
	{
		// Any second instance destroys its own object, so current always stays the first instance.
		if (current != null && current != this) 
		{
			Destroy (gameObject);
			return;
		}
		
		DontDestroyOnLoad (gameObject);
		current = this;
	}

	void OnEnable() 
	{
		Messenger<string, string>.AddListener("android copy", AndroidFileCopy);
	}
	void OnDisable() 
	{
		Messenger<string, string>.RemoveListener("android copy", AndroidFileCopy);
	}
	
	//XML Methods

	public static XDocument WSAXMLLoad(string filePath)
	{
		return XDocument.Load(filePath);
	}
	
	public static void WSAXMLSave(XDocument xDoc, string filePath)
	{
		xDoc.Save(filePath);
	}
	
	//Copy File Methods
	public void AndroidFileCopy(string _filename, string _filedest)
	{
		//Android 
		//Writing file to Application data path
		StartCoroutine(CopyFileAsyncAndroidCorutine(_filename, _filedest));
		
	}
	
	//Android Copy file async

	IEnumerator CopyFileAsyncAndroidCorutine(string _filename, string _filedest)
	{

		string fromPath = Application.streamingAssetsPath+"/";
		string toPath = TAMCXML.GetEditionPath();
		string[] _filenameArray = new string[1];
		_filenameArray[0] = _filename;
		
		//Write file to appdata path
		foreach (string filenameElement in _filenameArray)
		{
			WWW www = new WWW(fromPath + filenameElement);
			
			yield return www;
			
			// A failed read writes nothing and does not report the copy as done.
			if (!string.IsNullOrEmpty(www.error)) yield break;
			File.WriteAllBytes(toPath + _filedest, www.bytes);
		
		}
		TAMCXML.fileCopied = true;
		TAMCXML.OnFileCopied();

	}
	
	/// <summary>
	/// On Android the copy completes later, so callers must wait for OnFileCopied. That path also
	/// needs current to have been set by Awake.
	/// </summary>
	public static void FENBENEXCopy(string fromPath, string toPath)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			current.AndroidFileCopy(fromPath, toPath);
		}
		else
		{
			// File.Copy with overwrite set to true replaces a destination file that already exists.
			File.Copy (Application.streamingAssetsPath+"/"+fromPath, TAMCXML.GetEditionPath()+"/"+toPath, true);
			TAMCXML.fileCopied = true;
			TAMCXML.OnFileCopied();
		}
	}

	
	
	
	
}
