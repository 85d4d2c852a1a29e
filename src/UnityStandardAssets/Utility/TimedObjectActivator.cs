/*
 * Schedules actions per entry at Awake. After each entry's delay in seconds, its target is
 * activated, deactivated or destroyed, or the scene is reloaded. Activate, Deactivate and
 * ReloadLevel run as coroutines on this component. Destroy uses the delay built into
 * Object.Destroy.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public Entries entries = new Entries();       


        void Awake()
        {
            // Entries are handled in array order. Every delay counts from Awake, not from the
            // previous entry.
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        // A coroutine stops if this GameObject is deactivated or destroyed before
                        // its delay ends.
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Loads the scene at index 0 among the currently loaded scenes by its path, which is
            // not necessarily this object's scene.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);
        }


        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }


        [Serializable]
        public class Entry
        {
            public GameObject target;                   // the game object to target
            public Action action;                       // the action to perform
            public float delay;                         // the delay after start to perform the action
        }


        [Serializable]
        public class Entries
        {
            public Entry[] entries;                     // the list of entries
        }
    }
}
