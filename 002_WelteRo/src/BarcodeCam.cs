/*
 * Builds a QR code image for a recommend link that carries the player's user id, stamps an
 * optional logo in its centre and returns it as a sprite. It also saves a screenshot as a PNG and
 * passes the path to a native object. GetSprite runs GetUrl, then CreatQRcode, which calls Encode.
 * CaptureScreen starts a coroutine that grabs the frame, writes the file, runs the caller's
 * callback, waits until the file exists and then asks the native side to save it.
 */
using UnityEngine;
using ZXing;
using ZXing.QrCode;
using System.Collections;
using ZXing.Common;
using System;

public class BarcodeCam : MonoBehaviour
{

	Color32[] Encode (string textForEncoding, int width, int height)
	{
		var writer = new BarcodeWriter
		{
			Format = BarcodeFormat.QR_CODE,
			Options = new QrCodeEncodingOptions
			{
				Height = height,
				Width = width
			}
		};
		return writer.Write(textForEncoding);
	}

	Texture2D CreatQRcode (string textForEncoding, Texture2D logo=null)
	{
		if (string.IsNullOrEmpty (textForEncoding)) 
		{
			return null;
		}

		// The QR resolution is fixed at 256 by 256, and Encode fills exactly that many pixels.
		Texture2D encoded = new Texture2D (256, 256);
		var color32 = Encode (textForEncoding, encoded.width, encoded.height);   
		encoded.SetPixels32 (color32);
		if (logo != null) 
		{
			// The logo is centred: a 64 by 64 logo gets offsets (256-64)/2 = 96, so it covers
			// pixels 96 to 159 on each axis.
			int LeftBom = (encoded.width-logo.width)/2;
			int ButBom = (encoded.height-logo.height)/2;
			Color32[] color32T = logo.GetPixels32 ();
			encoded.SetPixels32 (LeftBom,ButBom,logo.width,logo.height,color32T);
		}
		// Apply uploads the QR pixels and the logo to the texture's GPU copy so the sprite shows
		// them.
		encoded.Apply ();
		return encoded;
	}

	string GetUrl ()
	{
		string action = "?action=Recommend&userid="+Player.Instance.dwUserID;
		string Url = Define.RQcodeLink + action;
		Debug.Log("二维码地址 = "+Url);
		return Url;
	}

	public Sprite GetSprite()
	{
		Texture2D logo = Resources.Load ("Texture/logo")as Texture2D;
		Texture2D encoded = CreatQRcode (GetUrl (), logo);
		if(encoded == null)
		{
			return null;
		}
		Sprite sprite = new Sprite ();
		sprite = Sprite.Create(encoded,new Rect(0,0,encoded.width,encoded.height),new Vector2(0,0));
		// The logo can be unloaded here because its pixels are already copied into the QR texture.
		Resources.UnloadAsset (logo);
		logo = null;
		return sprite;
	}

	public  void CaptureScreen(Action fun = null) {  
		StartCoroutine(SaveQRcode (fun));  
	}  

	IEnumerator SaveQRcode(Action fun) 
	{  
		// Waiting for the end of the frame lets ReadPixels read the fully rendered frame.
		yield return new WaitForEndOfFrame();  

		string filename = "Screen";

		string imagePath = string.Empty;  

		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false );  

		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);  

		texture.Apply();  

		byte[] bytes = texture.EncodeToPNG();  

		Destroy(texture);  


		imagePath = Application.persistentDataPath;
		imagePath = imagePath + "/"+filename + ".png"; 

		// Any earlier Screen.png is deleted first, so each capture replaces the last one at the
		// same path.
		if(System.IO.File.Exists(imagePath))
		{
			System.IO.File.Delete(imagePath);
		}

		System.IO.File.WriteAllBytes(imagePath, bytes);  


		// The callback runs as soon as the bytes are written, before the existence check and the
		// native save.
		if(fun!=null)
		{
			fun();
		}
		bool isExit = false;
		while(!isExit)
		{
			isExit = IsFileExistByPath(imagePath);
			yield  return new WaitForSeconds(0.05f);
		}

		RoomResolveData.Instance.RecordMsg("截取屏幕 完成");

		if(Global.Instance.IOS.jo!=null)
		{
			Global.Instance.IOS.jo.Call("SaveToPhoto",imagePath,filename);
		}
		else
		{
			RoomResolveData.Instance.RecordMsg("Global.Instance.IOS.jo == null");
		}

		yield return null;

	}
	public static bool IsFileExistByPath(string path)
	{  
		bool temp = false;
		System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);  
		if(null == fileInfo || !fileInfo.Exists)  
		{    
			temp = false;   
		}  
		else  
		{   
			temp = true;   
		}
		return temp;  
	} 

	public void PhotoResult(string result)
	{
		RoomResolveData.Instance.RecordMsg(result);
	}

}
