/*
 * Keeps an on-screen log that persists across scene loads. The static WriteLine looks for a panel
 * in the scene and drops the line if there is none; otherwise AddLine instantiates linePrefab
 * under root, fills it through ErrorLine, and scrolls to the bottom where the newest entry lands.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvvoVio.Error
{
    public class ErrorPanel : MonoBehaviour
    {
        
        [SerializeField] private CanvasGroup group;
        [SerializeField] private Transform root;
        [SerializeField] private GameObject linePrefab;
        [SerializeField] private ScrollRect scroll;


        private void Start()
        {
            if (FindObjectsOfType<ErrorPanel>().Length>1)
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
        }

        public void AddLine(string line)
        {
           Instantiate(linePrefab, root).GetComponent<ErrorLine>().SetLine(line);
           scroll.normalizedPosition = new Vector2(0,0); 
        }
        
        public static void WriteLine(string line)
        {
            Debug.Log("OI");
            ErrorPanel e = FindObjectOfType<ErrorPanel>();
            if (e==null) {return;}
            e.AddLine(line);
        }
    }
}
