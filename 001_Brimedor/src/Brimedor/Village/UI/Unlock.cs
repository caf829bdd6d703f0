/*
 * Sets a label to the upgrade that gets unlocked; for an upgrade named X at level 2 the second
 * overload shows "Unlocks X level 2".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
  public class Unlock : MonoBehaviour
  {
    [SerializeField]
    private Text text;

    public void Refresh(Upgrade data)
    {
      text.text = string.Format("Unlocks {0}", data.UpgradeName);
    }

    public void Refresh(Upgrade data, int level)
    {
      text.text = string.Format("Unlocks {0} level {1}", data.UpgradeName, level);
    }
  }
}
