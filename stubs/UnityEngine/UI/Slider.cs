// Stand-in for UnityEngine.UI's Slider (written from its callers, not Unity's code).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] private float _maxValue = 1;
        [SerializeField] private float _value = 0;

        public float maxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>Kept between 0 and maxValue, as in Unity.</summary>
        public float value
        {
            get { return _value; }
            set { _value = value < 0 ? 0 : (value > _maxValue ? _maxValue : value); }
        }
    }
}
