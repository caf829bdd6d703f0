/*
 * Fills a text label with an English sentence giving how much the moonstone at start rises.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class FoodAtStart : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        public void Refresh(float count)
        {
            text.text = string.Format("Increases moonstone at start by {0}", count);
        }
    }
}
