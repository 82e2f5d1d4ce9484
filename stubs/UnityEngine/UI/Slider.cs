// Stand-in for UnityEngine.UI's Slider (written from its callers, not Unity's code).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] private float _minValue = 0;
        [SerializeField] private float _maxValue = 1;
        [SerializeField] private float _value = 0;

        public float minValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>Kept between minValue and maxValue, as in Unity.</summary>
        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp(value, _minValue, _maxValue); }
        }
    }
}
