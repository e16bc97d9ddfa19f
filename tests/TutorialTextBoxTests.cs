using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Mono.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TutorialTextBoxTests : GameTest
    {
        private readonly GameObject _root;
        private readonly TutorialTextBox _box;
        private readonly Text _text;
        private readonly RectTransform _window;
        private readonly GameObject _arrow;
        private readonly GameObject _bottomSpring;
        private readonly GameObject _rightSpring;
        private int _typingEnded;

        public TutorialTextBoxTests()
        {
            _root = new GameObject("TutorialTextBox");
            _root.SetActive(false);
            _box = _root.AddComponent<TutorialTextBox>();
            _window = Child<RectTransform>(_root, "Window");
            _text = Child<Text>(_window.gameObject, "Text");
            _arrow = Child<Transform>(_window.gameObject, "NextStep").gameObject;
            _bottomSpring = Child<Transform>(_window.gameObject, "BottomSpring").gameObject;
            _rightSpring = Child<Transform>(_window.gameObject, "RightSpring").gameObject;
            Engine.SetField(_box, "_textBox", _text);
            Engine.SetField(_box, "_window", _window);
            Engine.SetField(_box, "_nextStepArrow", _arrow);
            Engine.SetField(_box, "_bottomSpring", _bottomSpring);
            Engine.SetField(_box, "_rightSpring", _rightSpring);
            Engine.SetField(_box, "_delayBetweenChars", 0.05f);
            Engine.SetField(_box, "_relativePosY", 0.1f);
            _box.SetTypingEndedHandler(() => _typingEnded++);
        }

        private List<string> TypeAll(string text)
        {
            _box.WriteText(text);
            var shown = new List<string> { _text.text };
            while (_box.IsTyping && shown.Count < 100)
            {
                Engine.Frame(0.05f);
                shown.Add(_text.text);
            }
            return shown;
        }

        [Fact]
        public void WriteText_TypesAStepPerDelay_ATagAndAnApostropheWithItsNextCharInOneStep()
        {
            List<string> shown = TypeAll("Hi <b>you</b> it's");

            Assert.Equal(new[] { "H", "Hi", "Hi ", "Hi <b>", "Hi <b>y", "Hi <b>yo", "Hi <b>you", "Hi <b>you</b>", "Hi <b>you</b> ",
                "Hi <b>you</b> i", "Hi <b>you</b> it", "Hi <b>you</b> it's", "Hi <b>you</b> it's" }, shown);
            Assert.True(_arrow.activeSelf);
            Assert.True(_bottomSpring.activeSelf);
            Assert.Equal(1, _typingEnded);

            // A trailing apostrophe gets a space in its step.
            Assert.Equal("ok' ", TypeAll("ok'")[2]);
        }

        [Fact]
        public void SkipText_FirstFinishesTheText_ThenHidesTheBox()
        {
            _box.WriteText("Hello there");

            _box.SkipText();
            Assert.Equal("Hello there", _text.text);
            Assert.False(_box.IsTyping);
            Assert.True(_arrow.activeSelf);
            Engine.RunFrames(20);
            Assert.Equal("Hello there", _text.text);
            Assert.Equal(1, _typingEnded);

            _box.SkipText();
            Assert.False(_box.IsDisplayed);
            Assert.False(_arrow.activeSelf);
            Assert.Equal(1, _typingEnded);
        }

        [Theory]
        [InlineData(ScreenPosition.TopCenter, 0.5f, 1f, 0.5f, 1.1f, true, true)]
        [InlineData(ScreenPosition.TopRight, 1f, 1f, 1f, 1.1f, false, true)]
        [InlineData(ScreenPosition.BottomCenter, 0.5f, 0f, 0.5f, -0.1f, true, false)]
        [InlineData(ScreenPosition.BottomRight, 1f, 0f, 1f, -0.1f, true, false)]
        [InlineData(ScreenPosition.BottomLeft, 0f, 0f, 0f, -0.1f, true, false)]
        [InlineData(ScreenPosition.MiddleLeft, 1f, 0f, 1f, -0.1f, true, true)]
        public void SetScreenPosition_AnchorsThePivotAndShowsTheMatchingSpring(ScreenPosition position, float anchorX, float anchorY, float pivotX, float pivotY, bool bottomSpring, bool rightSpring)
        {
            _root.SetActive(true);
            _window.anchoredPosition = new Vector2(3f, 3f);

            _box.SetScreenPosition(position);

            Assert.Equal(new Vector2(anchorX, anchorY), _window.anchorMin);
            Assert.Equal(new Vector2(anchorX, anchorY), _window.anchorMax);
            Assert.Equal(pivotX, _window.pivot.x, 4);
            Assert.Equal(pivotY, _window.pivot.y, 4);
            Assert.Equal(Vector2.zero, _window.anchoredPosition);
            Assert.Equal(bottomSpring, _bottomSpring.activeSelf);
            Assert.Equal(rightSpring, _rightSpring.activeSelf);
        }
    }
}
