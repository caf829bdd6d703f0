// Stand-in for UnityEngine.SocialPlatforms.Impl.LocalUser (Unity social API): no social platform
// here, so the player is never authenticated and Authenticate answers false.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated
        {
            get { return false; }
        }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: authentication failed, no social platform");
            if (callback != null)
                callback(false);
        }
    }
}
