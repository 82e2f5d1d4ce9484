// Stand-in for UnityEngine.UI's Text (written from its callers, not Unity's code).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
