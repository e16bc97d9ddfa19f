/*
 * Types tutorial text into the inherited ActiveTextBox one step at a time, then shows a next-step
 * arrow and runs a callback once. WriteText clears the box and restarts the typing coroutine. The
 * coroutine picks each next character by indexing the wanted text with the current displayed
 * length, so the displayed text must stay a prefix of the wanted text. SkipText either completes
 * the typing at once or hides the box. SetScreenPosition anchors the window to a screen edge or
 * corner and switches which spring object is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Assets.Scripts.Mono.Common;
using UnityEngine.Events;


namespace Assets.Scripts.Mono.Tutorial
{

    public class TutorialTextBox : TextBoxBase
    {


        /// <summary>
        /// Held as an int and compared with characters in the coroutine through the implicit
        /// char-to-int conversion.
        /// </summary>
        private const int Apostrophe = '\'';

        [SerializeField]
        private RectTransform _window;

        [SerializeField]
        private GameObject _nextStepArrow;

        [SerializeField]
        private GameObject _bottomSpring;

        [SerializeField]
        private GameObject _rightSpring;

        [SerializeField]
        private float _delayBetweenChars = 0.07f;

        [SerializeField]
        private float _relativePosY;

        private UnityAction _typingEndedHandler;


        private string _wantedText;

        private bool _isTyping;
        private bool _showNextStepArrow;



        protected override void Awake()
        {
            base.Awake();

            _wantedText = string.Empty;
            _isTyping = false;
            _showNextStepArrow = true;
        }

        public void WriteText(string text)
        {
            gameObject.SetActive(true);

            // What gets typed is the string returned by the base SetText, not the raw argument.
            text = SetText(text);

            // Emptying the display restarts typing at index zero, because GetNextChar uses the
            // displayed length as its read position.
            ActiveTextBox.text = string.Empty;
            _wantedText = text;

            // on enleve la coroutin si elle existe déjà
            StopCoroutine("CoAutoWriteText");

            // Started by name so that StopCoroutine with the same string can find and stop it on
            // the next WriteText call.
            StartCoroutine("CoAutoWriteText");

            _nextStepArrow.SetActive(false);
            ActivateBottomSpring(true);
        }

        public void SetScreenPosition(ScreenPosition screenPosition)
        {
            switch (screenPosition)
            {
                case ScreenPosition.TopCenter:
                    // A pivot y above 1 pushes the window down from the top edge. With
                    // _relativePosY 0.2 the window's top sits 0.2 of its height below the screen
                    // top. TopCenter leaves both springs unchanged.
                    SetWindowToAnchor(new Vector2(0.5f, 1), new Vector2(0.5f, 1 + _relativePosY));
                    break;

                case ScreenPosition.TopRight:
                    ActivateRightSpring(true);
                    SetWindowToAnchor(new Vector2(1, 1), new Vector2(1, 1 + _relativePosY));
                    break;

                case ScreenPosition.BottomCenter:
                    ActivateBottomSpring(true);
                    // A negative pivot y lifts the window off the bottom edge by _relativePosY of
                    // its height.
                    SetWindowToAnchor(new Vector2(0.5f, 0), new Vector2(0.5f, -_relativePosY));
                    break;

                case ScreenPosition.BottomRight:
                    ActivateBottomSpring(true);
                    SetWindowToAnchor(new Vector2(1, 0), new Vector2(1, -_relativePosY));
                    break;

                case ScreenPosition.BottomLeft:
                    ActivateBottomSpring(true);
                    SetWindowToAnchor(new Vector2(0, 0), new Vector2(0, -_relativePosY));
                    break;

                default:
                    Debug.LogWarning("TutorialHUD.ShowTextBox - Unhandled screen pos: " + screenPosition.ToString());
                    // Unknown values fall back to the BottomRight placement but do not change
                    // either spring.
                    SetWindowToAnchor(new Vector2(1, 0), new Vector2(1, -_relativePosY));
                    break;
            }
        }

        public void ApplyWantedTextImmediately()
        {
            // Stops the typing coroutine so it does not keep appending after the full text is set.
            StopAllCoroutines();

            ActiveTextBox.text = _wantedText;

            // Runs the same completion path as natural typing, so the arrow and the callback still
            // fire.
            OnEndTyping();
        }

        public void SkipText()
        {
            if (_isTyping)
            {
                ApplyWantedTextImmediately();
            }
            else
            {
                HideTextBox();
            }
        }

        public override void HideTextBox()
        {
            base.HideTextBox();

            StopAllCoroutines();
            _nextStepArrow.SetActive(false);
            _isTyping = false;
        }

        private void SetWindowToAnchor(Vector2 anchor, Vector2 pivot)
        {
            _window.anchorMin = anchor;
            _window.anchorMax = anchor;
            _window.pivot = pivot;
            _window.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// The handler is cleared after it runs, so each handler set fires at most once.
        /// </summary>
        private void OnEndTyping()
        {
            _isTyping = false;
            if (_showNextStepArrow)
            {
                _nextStepArrow.SetActive(true);
            }

            if (_typingEndedHandler != null)
            {
                _typingEndedHandler();
            }

            _typingEndedHandler = null;
        }

        public bool IsTyping
        {
            get
            {
                return _isTyping;
            }
        }

        public bool IsDisplayed
        {
            get
            {
                return gameObject.activeInHierarchy;
            }
        }

        public void InitRectTransform(float width, float height)
        {
            var rectTransform = GetComponent<RectTransform>();

            rectTransform.anchorMin = rectTransform.anchorMax = rectTransform.pivot = new Vector2(0.5f, 0.5f);
            // Centres the box in its parent at a fixed negative z offset.
            rectTransform.anchoredPosition3D = new Vector3(0, 0, -60);
            rectTransform.sizeDelta = new Vector2(width, height);
        }

        public void SetTypingEndedHandler(UnityAction handler)
        {
            _typingEndedHandler = handler;
        }

        public void SetShowNextStepArrow(bool on)
        {
            _showNextStepArrow = on;
        }

        /// <summary>
        /// Turning the bottom spring on also turns the right spring off. Turning it off leaves the
        /// right spring as it was.
        /// </summary>
        private void ActivateBottomSpring(bool on)
        {
            if (_bottomSpring != null)
            {
                _bottomSpring.SetActive(on);
            }

            if (on == true && _rightSpring != null)
            {
                _rightSpring.SetActive(false);
            }
        }

        private void ActivateRightSpring(bool on)
        {
            if (_rightSpring != null)
            {
                _rightSpring.SetActive(on);
            }

            if (on == true && _bottomSpring != null)
            {
                _bottomSpring.SetActive(false);
            }
        }

        private IEnumerator CoAutoWriteText()
        {
            _isTyping = true;

            // Tant qu'il reste un caratere a afficher
            while (HasNextChar())
            {
                var nextChar = GetNextChar();

                // Characters are appended, never replaced, so the display length keeps advancing
                // the read index.
                ActiveTextBox.text += nextChar;

                // on saute un tag    <.*>
                if (nextChar == '<')
                {
                    // Appends everything through the closing '>' in the same step, so a rich-text
                    // tag never shows half-typed. For "<b>Hi", the first tick shows "<b>", then
                    // "H", then "i".
                    do
                    {
                        nextChar = GetNextChar();
                        ActiveTextBox.text += nextChar;
                    } while (nextChar != '>');
                }
                // on saute un appostrophe
                else if (nextChar == Apostrophe)
                {
                    // The apostrophe and the character after it appear together. If the apostrophe
                    // is the last character, a space is appended instead.
                    ActiveTextBox.text += HasNextChar() ? GetNextChar() : ' ';
                }

                // Every step waits the same delay, whether it added a single character, a whole
                // tag or an apostrophe pair.
                yield return new WaitForSeconds(_delayBetweenChars);
            }

            OnEndTyping();
        }

        private char GetNextChar()
        {
            // Depends on the displayed text being a prefix of _wantedText; the next character is
            // the one at the displayed length.
            return _wantedText[ActiveTextBox.text.Length];
        }

        private bool HasNextChar()
        {
            return ActiveTextBox.text.Length < _wantedText.Length;
        }
    }
}
