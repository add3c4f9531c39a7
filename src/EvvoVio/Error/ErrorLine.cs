/*
 * One entry of the on-screen error log; SetLine writes the given string into its Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvvoVio.Error
{
    public class ErrorLine : MonoBehaviour
    {
        [SerializeField] private Text text;

        public void SetLine(string line)
        {
            text.text = line;
        }
    }
}
