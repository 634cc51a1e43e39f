/*
 * A singleton that outlives scene loads. On its first Awake it adds components to its own
 * GameObject, naming each after a TextAsset found under Resources/CustomCode. Each frame it turns
 * engine state changes into events: a level change, Time.timeScale moving to or from zero, and a
 * change in Screen.orientation. Any later instance destroys its own GameObject, so only the first
 * one raises events. Each event is raised only when it has subscribers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace CustomCode 
{
    public class CustomResourcesManager : MonoBehaviour 
    {
        /// <summary>
        /// Set by the first instance to run Init; later instances leave it unchanged.
        /// </summary>
        public static CustomResourcesManager Instance;
        public event EmptyEventHandler NewSceneEvent;
        public event EmptyEventHandler PauseEvent;
        public event EmptyEventHandler ResumeEvent;
        public event EmptyEventHandler ApplicationInactiveEvent;
        public event EmptyEventHandler OrientationChangeEvent;

        private const string CUSTOM_ITEM_PATH = "CustomCode";
        private List<string> classes;
        private float time = 0;
        private string currentLevel = string.Empty;
        private float currentTimescale = 1;
        // Last screen orientation value 
        private ScreenOrientation CurrentOrientation;

        public void OnApplicationInactive()
        {
            if (ApplicationInactiveEvent != null)
            {
                ApplicationInactiveEvent();
            }
        }

	void Awake () 
        {
            Init();
	}

        private void Init()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(this);

                LoadClassesByResources();
                MakeItems();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Hitro kostilnue klassi...
        /// </summary>
        private void LoadClassesByResources()
        {
            // Only each asset's name is kept, and MakeItems uses it as a component type name.
            classes = new List<string>();
            var listOfTextAsset = Resources.LoadAll(CUSTOM_ITEM_PATH, typeof(TextAsset));
            
            foreach (var textAsset in listOfTextAsset)
            {
                TextAsset file = (TextAsset)textAsset;
                classes.Add(file.name);

                Debug.Log("Load class: " + file.name);
            }
        }

        private void MakeItems()
        {
            foreach (var clas in classes)
            {
                // Each add is tried separately, so an exception for one name is logged and the
                // remaining names are still tried.
                try
                {
                    gameObject.AddComponent(clas);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }

        void Update ()
        {
            // time grows by deltaTime each frame. When a level load resets timeSinceLevelLoad,
            // time becomes the larger value: time 12.0 against timeSinceLevelLoad 0.02 leads to
            // SetNewLevel.
            if (time > Time.timeSinceLevelLoad)
            {
                SetNewLevel();
            }
            else
            {
                time += Time.deltaTime;
            }

            if (Time.timeScale != currentTimescale)
            {
                ProcessTimescale();
            }

            // Check Orientation
            CheckOrientation();
	}
        void CheckOrientation(){
            // A stored Unknown always raises the event and records the current orientation.
            if (CurrentOrientation == ScreenOrientation.Unknown || CurrentOrientation != Screen.orientation)
            {
                CurrentOrientation = Screen.orientation;
                if (OrientationChangeEvent != null)
                    OrientationChangeEvent();
            }
        }

        private void SetNewLevel()
        {
            string level = Application.loadedLevelName;

            // If the name is unchanged, time is not reset and Update stops adding to it, so
            // SetNewLevel runs every frame until timeSinceLevelLoad catches up.
            if (level != currentLevel)
            {
                time = 0;
                currentLevel = level;

                if (NewSceneEvent != null)
                    NewSceneEvent();
            }
        }

        private void ProcessTimescale()
        {
            // Going from timescale 1 to 0 raises PauseEvent, 0 to 0.5 raises ResumeEvent, and 0.5
            // to 1 only records the new value.
            if (Time.timeScale == 0)
            {
                if (PauseEvent != null)
                    PauseEvent();

                currentTimescale = Time.timeScale;
            }
            else if (currentTimescale == 0)
            {
                currentTimescale = Time.timeScale;

                if (ResumeEvent != null)
                    ResumeEvent();
            }
            else
            {
                currentTimescale = Time.timeScale;
            }
        }
    }
}
