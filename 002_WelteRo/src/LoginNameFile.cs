/*
 * Keeps text records as lines of a file: CreateFile appends one line per call, LoadFile reads all
 * lines back, and DeleteFile removes the file. Each of them joins directory and name with "//".
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LoginNameFile : MonoBehaviour
{
	public ArrayList infoall;

	void Start(){
	}

	public void CreateFile(string path,string name,string info)
	{
		StreamWriter sw; 
		// The first write creates the file and later writes append to it, so lines accumulate
		// across calls.
		FileInfo t=new FileInfo(path+"//"+name);
		if(!t.Exists)
		{
			sw=t.CreateText();
		}
		else
		{
			sw=t.AppendText();
		}
		sw.WriteLine(info);
		sw.Close();
		sw.Dispose();
	}

	/// <summary>  
	/// 读取文本内容  
	/// </summary>  
	/// <param name="path">文本路径</param>  
	/// <param name="name">文本名称</param>  
	public ArrayList LoadFile(string path, string name)
	{  
		StreamReader sr=null;  
		try
		{
			sr = File.OpenText(path+"//"+name);
		}catch(System.Exception e)
		{
			Debug.Log(e.Message);
			// A failure to open is logged and yields null, not an empty list.
			return null;
		}  
		string line; 
		ArrayList infoall=new ArrayList();
		while((line = sr.ReadLine()) != null)
		{
			infoall.Add(line);
		}  
		sr.Close();  
		sr.Dispose();  
		return infoall;
	}  

	public void DeleteFile(string path, string name) {  
		File.Delete(path + "//" + name);  
	}  
}
