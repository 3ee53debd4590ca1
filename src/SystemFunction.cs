/*
 * Scene singleton for locking and hiding the cursor and for pausing through Time.timeScale. Its
 * delayed pause can be cancelled by PlayTime.
 */
using UnityEngine;

public class SystemFunction : MonoBehaviour
{
	void Start ()
	{

	}

	static SystemFunction myInstance;

	public static SystemFunction Instance
	{
		get
		{
			// The instance is found lazily on first use and then cached.
			if (myInstance == null)
				myInstance = FindObjectOfType(typeof(SystemFunction)) as SystemFunction;
			
			return myInstance;
		}
	}

	//hide\show cursor

	public void HideCursor()
	{
		
		Cursor.visible=false;
		Cursor.lockState = CursorLockMode.Locked;
	}
	
	public void ShowCursor()
	{
		Cursor.visible=true;
		Cursor.lockState = CursorLockMode.None;
	}



	//for Pause

	public void StopTime()
	{
		Time.timeScale=0;
	}
	
	public void PlayTime()
	{
		// Cancelling a pending StopTimeInvoke stops a delayed pause from undoing this resume.
		if(IsInvoking("StopTime"))
			CancelInvoke("StopTime");
		Time.timeScale=1;
	}

	public void StopTimeInvoke(float time)
	{
		Invoke("StopTime", time);
	}
	
}
