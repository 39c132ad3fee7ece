// Stand-in for the Facebook SDK for Unity: the SDK's own game object, which hands replies to the game on a later frame, as a network would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    internal class FacebookAnswers : MonoBehaviour
    {
        private static FacebookAnswers instance;
        private List<Action> pending = new List<Action>();

        public static void Post(Action answer)
        {
            // A fresh world (or a destroyed object) gets a new messenger; replies still waiting are dropped with the old one.
            if (instance == null)
            {
                GameObject go = new GameObject("FacebookSDK");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<FacebookAnswers>();
            }
            instance.pending.Add(answer);
        }

        private void Update()
        {
            // Replies posted while these run wait for the next frame.
            List<Action> due = pending;
            pending = new List<Action>();
            foreach (Action answer in due)
            {
                answer();
            }
        }
    }
}
