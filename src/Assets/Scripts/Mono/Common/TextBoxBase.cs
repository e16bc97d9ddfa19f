using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mono.Common
{
    public abstract class TextBoxBase : MonoBehaviour
    {
        [SerializeField]
        private Text _textBox;

        protected Text ActiveTextBox
        {
            get { return _textBox; }
        }

        protected virtual void Awake()
        {
            _textBox.text = string.Empty;
        }

        /// <summary>
        /// The box takes the whole text first, so its layout fits the text before any typing; the
        /// text is given back to be typed.
        /// </summary>
        protected string SetText(string text)
        {
            _textBox.text = text;
            return _textBox.text;
        }

        public virtual void HideTextBox()
        {
            gameObject.SetActive(false);
        }
    }
}
