/*
 * Debug overlay kept across scene loads. A single Debug button opens a set of buttons that open
 * the database, reload user data, refill strength to the level maximum, or replace the local
 * database with a downloaded copy. Each button is half the screen width by one twentieth of its
 * height, computed once in Start.
 */
using UnityEngine;
using System.Collections;
using System;

public class DebugGame : MonoBehaviour
{

	public bool isDebug = false;
	private WWW www;

	private int widthBtn ;
	private int heightBtn ;
	// Use this for initialization
	void Start()
	{
		widthBtn = Screen.width/2;
		heightBtn = Screen.height/20;
		// The object survives scene loads, so the overlay stays on every scene after the first.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void OnGUI()
	{
		if(isDebug)
		{
			if(GUI.Button(new Rect(10,10,widthBtn,heightBtn),"Connect Database"))
			{
				Singleton<DatabaseManager>.Instance.OpenDatabase();
			}
			if(GUI.Button(new Rect(10+widthBtn,20,widthBtn,heightBtn),"Hide Debug"))
			{
				isDebug = false;
			}
			if(GUI.Button(new Rect(10,20+heightBtn,widthBtn,heightBtn),"Get User Data"))
			{
				Singleton<DatabaseManager>.Instance.OpenDatabase();
				Singleton<DatabaseManager>.Instance.GetUserData();
			}
			
			if(GUI.Button(new Rect(10,20+2*heightBtn,widthBtn,heightBtn),"Set Full Strength"))
			{
				Singleton<DatabaseManager>.Instance.OpenDatabase();
				Singleton<DatabaseManager>.Instance.GetUserData();
				// Maximum strength is 30 plus 5 per level above 1, so level 4 gets 45.
				int StrengthMax = GameConstant.StartStrength+((Singleton<UserData>.Instance.userLevel-1)*GameConstant.AddMaxStrengthByLevelUP);
				Singleton<UserData>.Instance.userStrength =StrengthMax;
				Singleton<UserData>.Instance.UpdateUserData();
				Application.LoadLevel("Home");
			}
			
			if(GUI.Button(new Rect(10,20+3*heightBtn,widthBtn,heightBtn),"Reset Data"))
			{
				StartCoroutine(ResetDatabase());
			}
		
		}
		else
		{
			if(GUI.Button(new Rect(10,10,widthBtn,heightBtn),"Debug"))
			{
				isDebug = true ;
			}
		}
	}
	
	public IEnumerator ResetDatabase()
	{
		 	string downloadURL = "http://203.0.113.10:8080/unity-shared/ragna/android/LangunaDataBackup.db";
		 
			www = new WWW(downloadURL);
			// Waits until the download finishes before checking for an error.
			yield return StartCoroutine(Download(www));
			
			if(www.error != null)
			{
				// A failed download throws inside the coroutine before the existing database file
				// is touched.
				throw new Exception("AssetBundle - WWW download:" + www.error);
			}
			
			Debug.LogError(www.bytes.Length);
			// Save Data
			string downloadFilePath = Application.persistentDataPath + "/" + GameConstant.DatabaseFileName;
			
			// The old file under persistentDataPath is removed, then the downloaded bytes are
			// written in its place.
			if(System.IO.File.Exists(downloadFilePath))
			{	
				System.IO.File.Delete(downloadFilePath);
			}

			Debug.LogError(www.bytesDownloaded);
			System.IO.File.WriteAllBytes(downloadFilePath, www.bytes);
			www.Dispose();
			
			// Reopens the replaced database and reloads user data before going to Home.
			Singleton<DatabaseManager>.Instance.OpenDatabase();
			Singleton<DatabaseManager>.Instance.GetUserData();
			Application.LoadLevel("Home");
	}
	
	private IEnumerator Download(WWW www)
	{
		Debug.LogError("Download");
		yield return www;
	}
}
