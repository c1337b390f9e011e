// The player's input lines: tap, key NAME, click OBJECT METHOD [ARG], wait SECONDS, show.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Commands
    {
        public static void Run(string line)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            if (words[0] == "tap")
                Tap();
            else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key))
                Key(key);
            else if (words[0] == "click" && words.Length >= 3)
                Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null);
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Wait(seconds);
            else if (words[0] == "show")
                Show();
            else
                Console.WriteLine("Unknown input: " + line);
        }

        // A touch: mouse button 0 for one frame; on the start area it also presses its button.
        public static void Tap()
        {
            MainScreen main = Object.FindObjectOfType<MainScreen>();
            bool start = main != null && main.m_startInputArea.activeInHierarchy;
            Input.PressMouse();
            Engine.RunFrame();
            if (start && main != null)
                GameManager.Instance.StartGame();
        }

        public static void Key(KeyCode key)
        {
            Input.PressKey(key);
            Engine.RunFrame();
        }

        // A button press: the active object of that name is sent the method, with the argument when given.
        public static void Click(string objectName, string method, string arg = null)
        {
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
            {
                if (t.name == objectName)
                {
                    t.gameObject.SendMessage(method, arg);
                    return;
                }
            }
            Console.WriteLine("No active object named " + objectName);
        }

        public static void Wait(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / Engine.FrameTime); i > 0; i--)
                Engine.RunFrame();
        }

        // The active scene's name and the words on the screen: every active non-empty Text.
        public static string Show()
        {
            StringBuilder screen = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]");
            foreach (Text text in Object.FindObjectsOfType<Text>())
                if (text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text))
                    screen.Append("\n  " + text.name + ": " + text.text);
            Console.WriteLine(screen);
            return screen.ToString();
        }
    }
}
