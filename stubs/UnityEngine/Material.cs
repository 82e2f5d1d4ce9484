// Stand-in for UnityEngine's Material (written from its callers, not Unity's code).
namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>
        /// Every material here starts with a shader named Standard, while Unity's Material takes
        /// its shader from its constructor argument.
        /// </summary>
        [SerializeField] private Shader _shader = new Shader { _name = "Standard" };
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private Texture _mainTexture;

        public Shader shader
        {
            get { return _shader; }
            set { _shader = value; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Texture mainTexture
        {
            get { return _mainTexture; }
            set { _mainTexture = value; }
        }
    }
}
