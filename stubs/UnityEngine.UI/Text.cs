// Stand-in for Unity's UI Text: only the string it shows (the start's `show` prints it).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}
