using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using EvvoVio;
using EvvoVio.Challenge.Photograph;
using FoodCrush;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The user's side: taps, swipes and typing passed to the scripts, and what the screen shows.
    /// Each command runs at least one frame after it.
    /// </summary>
    public static class Commands
    {
        public static string Run(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            var output = new StringBuilder();
            int frames = 1;
            switch (words[0])
            {
                case "click" when words.Length >= 2:
                    output.Append(Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1));
                    break;
                case "type" when words.Length >= 2:
                    string text = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? "";
                    var field = Find<TMP_InputField>(words[1]).FirstOrDefault();
                    if (field == null) output.AppendLine("no input field " + words[1]);
                    else field.text = text;
                    break;
                case "toggle" when words.Length == 2:
                    var toggle = Find<Toggle>(words[1]).FirstOrDefault();
                    if (toggle == null) output.AppendLine("no toggle " + words[1]);
                    else toggle.isOn = !toggle.isOn;
                    break;
                case "tap":
                    Input.ReleaseMouse(Vector3.zero);
                    break;
                case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                    Input.PressKey(key);
                    break;
                case "swipe" when words.Length == 4:
                    output.Append(Swipe(int.Parse(words[1]), int.Parse(words[2]), words[3]));
                    break;
                case "wait" when words.Length == 2:
                    frames = Math.Max(1, (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                    break;
                case "show":
                    output.Append(Show());
                    break;
                case "board":
                    output.Append(Board());
                    break;
                case "share" when words.Length == 2 && Enum.TryParse(words[1], out SavePlace place):
                    AndroidShare.ShareImageOn(new Photo(new Texture2D(8, 8)).GetAsTexture2D(), place);
                    break;
                default:
                    output.AppendLine("commands: click NAME [N], type NAME TEXT, toggle NAME, tap, key NAME, swipe X Y left|right|up|down, wait SECONDS, show, board, share PLACE");
                    break;
            }
            for (int i = 0; i < frames; i++) Engine.Frame();
            return output.ToString();
        }

        /// <summary>
        /// Active objects called name, a clone's "(Clone)" left off, in the order of the scene.
        /// </summary>
        static IEnumerable<T> Find<T>(string name) where T : Component
        {
            return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.name == name || c.name == name + "(Clone)");
        }

        static string Click(string name, int n)
        {
            var button = Find<Button>(name).Skip(n - 1).FirstOrDefault();
            if (button == null) return "no active button " + name + (n > 1 ? " " + n : "") + "\n";
            string why = WhyNotClickable(button);
            if (why != null) return name + why + "\n";
            try
            {
                button.onClick.Invoke();
                // A tap on a button is also a mouse-button release, as on the phone.
                Input.ReleaseMouse(button.transform.position);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return "error: " + e.GetType().Name + ": " + e.Message + "\n";
            }
            return "";
        }

        /// <summary>
        /// Null when the button and every CanvasGroup above it are interactable.
        /// </summary>
        static string WhyNotClickable(Button button)
        {
            if (!button.interactable) return " is not interactable";
            for (var t = button.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable) return " is under " + t.name.Replace("(Clone)", "") + ", which is not interactable";
            }
            return null;
        }

        static string Swipe(int x, int y, string direction)
        {
            var tile = UnityEngine.Object.FindObjectsOfType<FoodTile>().FirstOrDefault(f => f.position.x == x && f.position.y == y && f.type != FoodType.EMPTY);
            if (tile == null) return "no food at " + x + " " + y + "\n";
            var step = direction switch
            {
                "left" => new Vector3(-1, 0),
                "right" => new Vector3(1, 0),
                "up" => new Vector3(0, 1),
                "down" => new Vector3(0, -1),
                _ => Vector3.zero
            };
            tile.gameObject.SendMessage("OnMouseDown");
            Input.ReleaseMouse(tile.transform.position + step * GameMechanics.tileSize);
            return "";
        }

        static bool Visible(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0) return false;
            }
            return true;
        }

        static string Show()
        {
            var output = new StringBuilder("== " + Engine.sceneName + "\n");
            foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                if (!Visible(go)) continue;
                string name = go.name.Replace("(Clone)", "");
                var tmp = go.GetComponent<TMP_Text>();
                if (tmp != null && !string.IsNullOrEmpty(tmp.text)) output.AppendLine(name + ": " + tmp.text);
                var text = go.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text)) output.AppendLine(name + ": " + text.text);
                var field = go.GetComponent<TMP_InputField>();
                if (field != null) output.AppendLine(name + ": [" + field.text + "]");
                var toggle = go.GetComponent<Toggle>();
                if (toggle != null) output.AppendLine(name + ": " + (toggle.isOn ? "[x]" : "[ ]"));
                var button = go.GetComponent<Button>();
                if (button != null) output.AppendLine("(" + name + ")" + (WhyNotClickable(button) == null ? "" : " not clickable"));
                var image = go.GetComponent<Image>();
                if (image != null && image.fillAmount < 1) output.AppendLine(name + ": " + Math.Round(image.fillAmount * 100) + "% filled");
                var audio = go.GetComponent<AudioSource>();
                if (audio != null && audio.isPlaying) output.AppendLine("♪ " + (audio.clip != null ? audio.clip.name : name) + " (volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture) + ")");
            }
            foreach (var line in Device.Lines()) output.AppendLine("device: " + line);
            return output.ToString();
        }

        /// <summary>
        /// The Smart Crush grid, top row first, a letter a food: the first letter of its type, '.' for
        /// a cell outside the board.
        /// </summary>
        static string Board()
        {
            var game = UnityEngine.Object.FindObjectOfType<GameMechanics>();
            var grid = game == null ? null : (FoodTile[,])typeof(GameMechanics).GetField("foodGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
            if (grid == null) return "no board\n";
            var output = new StringBuilder();
            for (int y = GameMechanics.mapSize - 1; y >= 0; y--)
            {
                for (int x = 0; x < GameMechanics.mapSize; x++)
                {
                    var tile = grid[x, y];
                    output.Append(tile == null ? ' ' : tile.type == FoodType.EMPTY ? '.' : tile.type.ToString()[0]);
                }
                output.AppendLine();
            }
            return output.ToString();
        }
    }
}
