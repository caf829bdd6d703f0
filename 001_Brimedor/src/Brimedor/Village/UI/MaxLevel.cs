/*
 * Sets a label to a sentence that uses the enum member name of the given upgrade type.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class MaxLevel : MonoBehaviour
    {
        [SerializeField] private Text text;
        public void Refresh(UpgradeType type)
        {
            text.text = string.Format("Increases max Level of {0}", System.Enum.GetName(typeof(UpgradeType), type));
        }
    }
}
