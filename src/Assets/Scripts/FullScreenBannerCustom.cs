/*
 * Forwards lifecycle notifications from CustomResourcesManager to static methods of the Java class
 * com.am.events.Event through Unity's Android bridge. It also offers ShowInterstitial, which calls
 * one more such method on request. Awake subscribes the handlers to the manager's singleton
 * events, so that singleton must exist by the time this component wakes. Each bridge call builds a
 * Java object, then invokes a static method by name. Any exception is logged and not rethrown, so
 * a failed call never reaches the code that raised the event.
 */
using UnityEngine;

namespace CustomCode
{
    public class FullScreenBannerCustom : MonoBehaviour
    {
		public bool DebugMode = false;
		
		/// <summary>
		/// Text that OnGUI draws when DebugMode is set.
		/// </summary>
		private string msg = string.Empty;
		
        private void Awake()
        {
			#region SDK Events
            // Subscribing in Awake means the handlers are in place before any Start runs in the
            // scene.
            CustomResourcesManager.Instance.NewSceneEvent += HandleNewSceneEvent;
			CustomResourcesManager.Instance.PauseEvent += HandlePauseEvent;
			CustomResourcesManager.Instance.ResumeEvent += HandleResumeEvent;
			CustomResourcesManager.Instance.ApplicationInactiveEvent += HandleApplicationInactiveEvent;
			CustomResourcesManager.Instance.OrientationChangeEvent += HandleOrientationChangeEvent;
			#endregion
        }
		
		#region SDK Events
		private void HandleNewSceneEvent()
		{
			Debug.Log("HandleNewSceneEvent");			
			// A failure anywhere in the bridge call is caught and logged here, so the event
			// dispatch carries on.
			try
			{
				// A new Java object is created on every call; the method is then invoked
				// statically on its class, by the name given as a string.
				AndroidJavaObject events_Event = new AndroidJavaObject("com.am.events.Event");
				events_Event.CallStatic("newSceneEvent");
			}
			catch(System.Exception e)
			{
				Debug.LogException(e);
			}						
		}
		
		private void HandlePauseEvent()
		{
			Debug.Log("HandlePauseEvent");					
			try
			{
				AndroidJavaObject events_Event = new AndroidJavaObject("com.am.events.Event");	
				events_Event.CallStatic("pauseSceneEvent");
			}
			catch(System.Exception e)
			{
				Debug.LogException(e);
			}				
		}
		
		private void HandleResumeEvent()
		{
			Debug.Log("HandleResumeEvent");					
			try
			{
				AndroidJavaObject events_Event = new AndroidJavaObject("com.am.events.Event");
				events_Event.CallStatic("resumeSceneEvent");
			}
			catch(System.Exception e)
			{
				Debug.LogException(e);
			}					

		}
		
		private void HandleApplicationInactiveEvent()
		{
			Debug.Log("HandleApplicationInactiveEvent");					

			try
			{
				AndroidJavaObject events_Event = new AndroidJavaObject("com.am.events.Event");	
				events_Event.CallStatic("applicationInactiveEvent");
			}
			catch(System.Exception e)
			{
				Debug.LogException(e);
			}	
		}
		
		/// <summary>
		/// Call this method for the show an interstitial video or image ads		
		/// </summary>	
		public void ShowInterstitial()
		{			
			// Shown on demand rather than driven by an event; it uses the same create, call and
			// log-on-failure pattern as the handlers.
			Debug.Log( "showInterstitial" );	
			try
			{
				AndroidJavaObject events_Event = new AndroidJavaObject("com.am.events.Event");	
				events_Event.CallStatic("showInterstitial");
			}
			catch(System.Exception e)
			{
				Debug.LogException(e);
			}										
		}
		
		public void HandleOrientationChangeEvent()
		{				
	    	string sOrientation = Screen.orientation.ToString();	   		
		}
		#endregion
			
		/// <summary>
		/// Draws msg as a single label over the whole screen, only while DebugMode is true.
		/// </summary>
		void OnGUI()
		{
			if (DebugMode)
			{
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), msg);
			}
		}
    }
}
