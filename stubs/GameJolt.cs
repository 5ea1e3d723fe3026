// Stand-in for the GameJolt API (GameJolt.API, GameJolt.API.Core, GameJolt.UI), the sign-in and
// trophy service, which is not rebuilt: a stand-in user signs in, and trophies are recorded here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameJolt.API.Core
{
    public class MonoSingleton<T> where T : new()
    {
        static T instance;
        public static T Instance => instance ??= new T();
    }
}

namespace GameJolt.API
{
    public class User
    {
        public void SignOut() => Core.MonoSingleton<Manager>.Instance.CurrentUser = null;
    }

    public class Manager
    {
        public User CurrentUser;
    }

    public static class Trophies
    {
        internal static SortedSet<int> unlocked = new SortedSet<int>();

        // Answers true while a user is signed in, else false.
        public static void Unlock(int id, Action<bool> callback)
        {
            bool signedIn = Core.MonoSingleton<Manager>.Instance.CurrentUser != null;
            if (signedIn)
                unlocked.Add(id);
            callback(signedIn);
        }
    }
}

namespace GameJolt.UI
{
    public class Manager
    {
        public void ShowSignIn(Action<bool> callback)
        {
            API.Core.MonoSingleton<API.Manager>.Instance.CurrentUser = new API.User();
            callback(true);
        }

        public void ShowTrophies() => Debug.Log("Trophies unlocked: " + string.Join(", ", API.Trophies.unlocked));
    }
}
