// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (Unity social API): the signed-in player.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
