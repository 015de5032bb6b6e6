using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using Xunit;

namespace AutomationTests
{
    public class TextTests : IDisposable
    {
        private readonly TestApp _app = new TestApp();
        /// <summary>
        /// "Hello world" has 11 characters, and "world" starts at index 6.
        /// </summary>
        private readonly TextProvider _provider = new TextProvider("Hello world");
        private readonly TextPattern _text;

        public TextTests()
        {
            _app.Root.Patterns[TextPattern.Pattern] = _provider;
            // xUnit builds a new instance for each test, so every test gets its own window and
            // provider.
            _text = (TextPattern)_app.Element.GetPattern(TextPattern.Pattern);
        }

        public void Dispose()
        {
            _app.Dispose();
        }

        [Fact]
        public void PointersCompareAndMoveByUnit()
        {
            AutomationTextPointer start = _text.Start;
            AutomationTextPointer moved = (AutomationTextPointer)_text.Start.Clone();
            Assert.True(start == _text.Start);
            // Moving 6 characters from index 0 lands on the "w" of "world".
            Assert.Equal(6, moved.Move(TextPattern.CharacterUnit, 6, false, null));
            Assert.True(start < moved);
            Assert.True(moved > start);
            Assert.True(start <= moved && start != moved);
            Assert.False(moved <= start);
            // A maxLength of 100 is cut off at the limit, and a null limit means the end of the
            // text.
            Assert.Equal("world", moved.GetText(100, _text.End));
            Assert.Equal("wor", moved.GetText(3, _text.End));
            Assert.Equal("world", moved.GetText(100, null));
            // This provider never finds an attribute value.
            Assert.Null(moved.FindAttributeValue(TextPattern.FontSizeAttribute, 20.0, true, null));
            Assert.False(moved.Equals("world"));

            AutomationTextPointer copy = (AutomationTextPointer)moved.Clone();
            // Clones are independent; moving the copy back to 0 leaves moved at 6.
            copy.Move(TextPattern.CharacterUnit, -6, false, null);
            Assert.Equal("world", moved.GetText(100, _text.End));
            // A new pointer starts with Before gravity.
            Assert.Equal(TextPointerGravity.Before, copy.Gravity);
            copy.Gravity = TextPointerGravity.After;
            Assert.Equal(TextPointerGravity.After, copy.Gravity);

            _text.InsertionPointerPosition = moved;
            Assert.Equal("world", _text.InsertionPointerPosition.GetText(100, _text.End));
            // The provider uses the point's X as the character index, so X = 3 scrolls from
            // position 3.
            Assert.True(_text.GetTextPointerAtPoint(new Point(3, 0)).ScrollIntoView());
            Assert.Equal(3, _provider.Scrolled);
            // a pointer made without its text provider cannot scroll
            Assert.False(new AutomationTextPointer(new TextPointer(_provider, 1)).ScrollIntoView());
        }

        [Fact]
        public void RangeGivesItsTextAndAttributes()
        {
            // Start returns a new pointer on every read, so moving end to 5 leaves _text.Start at
            // 0.
            AutomationTextPointer end = _text.Start;
            end.Move(TextPattern.CharacterUnit, 5, false, null);
            AutomationTextRange range = _text.CreateTextRange(_text.Start, end);
            Assert.Equal("Hello", range.GetText(100));
            AutomationTextRange copy = (AutomationTextRange)range.Clone();
            // The copy's end goes from 5 to 3, giving "Hel", while the original range still ends
            // at 5.
            copy.End.Move(TextPattern.CharacterUnit, -2, false, null);
            Assert.Equal("Hel", copy.GetText(100));
            Assert.Equal("Hello", range.GetText(100));
            Assert.Throws<ArgumentOutOfRangeException>(() => range.GetText(-1));
            // A range made with null as its third argument cannot scroll.
            Assert.False(new AutomationTextRange(_text.Start, end, null).ScrollIntoView(true));
            // Characters 0 to 4 report 12 and characters 5 to 10 report 14, so each range has a
            // single size.
            Assert.Equal(12.0, range.GetAttributeValue(TextPattern.FontSizeAttribute));
            Assert.Equal(14.0, _text.CreateTextRange(end, _text.End).GetAttributeValue(TextPattern.FontSizeAttribute));
        }

        [Fact]
        public void SelectionIsReadAndSet()
        {
            AutomationTextSelection selection = _text.Selection;
            // The provider starts with an empty selection array.
            Assert.Empty(selection.GetCurrentSelection());

            TextPointer from = new TextPointer(_provider, 6);
            // Positions 6 to 11 cover "world".
            Assert.True(selection.SetSelection(new[] { new TextPointerPair(from, new TextPointer(_provider, 11)) }));
            AutomationTextRange[] ranges = selection.GetCurrentSelection();
            Assert.Single(ranges);
            Assert.Equal("world", ranges[0].GetText(100));
            Assert.True(ranges[0].Start.ScrollIntoView());
            Assert.Equal(6, _provider.Scrolled);
            // A pair with a null end is rejected.
            Assert.Throws<ArgumentException>(() => selection.SetSelection(new[] { new TextPointerPair(from, null) }));
        }

        // A text provider over a string; font size 12 before index 5, 14 from there.
        private class TextProvider : ITextInteropProvider
        {
            public readonly string Text;
            /// <summary>
            /// -1 means nothing has been scrolled yet; otherwise it holds the start position of the
            /// last scrolled range.
            /// </summary>
            public int Scrolled = -1;
            private ITextPointerInteropProvider _caret;
            private TextPointerPair[] _selection = new TextPointerPair[0];

            public TextProvider(string text)
            {
                Text = text;
            }

            public TextPointerPair[] GetSelection() { return _selection; }
            public bool SetSelection(TextPointerPair[] selectionRanges) { _selection = selectionRanges; return true; }
            public bool AddRangeToSelection(TextPointerPair rangeToAdd) { return false; }
            public bool RemoveRangeFromSelection(TextPointerPair rangeToRemove) { return false; }
            /// <summary>
            /// Y is ignored and X is used as the character index.
            /// </summary>
            public ITextPointerInteropProvider GetTextPointerAtPoint(Point screenLocation) { return new TextPointer(this, (int)screenLocation.X); }
            public AutomationTextAttribute[] GetSupportedAttributes() { return new[] { TextPattern.FontSizeAttribute }; }
            public AutomationTextUnit[] GetSupportedTextUnits() { return new[] { TextPattern.CharacterUnit }; }
            public bool ScrollIntoView(TextPointerPair textRange, bool alignToTop) { Scrolled = ((TextPointer)textRange.Start).Position; return true; }
            public object GetInsertionPointerAttributeValue(AutomationTextAttribute idAttribute) { return null; }
            public Rect GetInsertionPointerBoundingRectangle() { return Rect.Empty; }
            public ITextPointerInteropProvider Start { get { return new TextPointer(this, 0); } }
            public ITextPointerInteropProvider End { get { return new TextPointer(this, Text.Length); } }
            /// <summary>
            /// Until the caret is set, a new Start pointer is returned each time.
            /// </summary>
            public ITextPointerInteropProvider InsertionPointerPosition { get { return _caret ?? Start; } set { _caret = value; } }
            public bool SupportsTextSelection { get { return true; } }
            public bool SupportsDisjointTextSelection { get { return false; } }
            public bool ReadOnly { get { return true; } }
            public bool IsPasswordField { get { return false; } }
            public string Language { get { return "en"; } }
        }

        private class TextPointer : ITextPointerInteropProvider
        {
            private readonly TextProvider _text;
            private int _position;

            public int Position { get { return _position; } }

            public TextPointer(TextProvider text, int position)
            {
                _text = text;
                _position = position;
            }

            public object Clone() { return new TextPointer(_text, _position); }

            public object GetAttributeValue(AutomationTextAttribute attribute)
            {
                // The size changes at index 5: 12.0 before it, 14.0 from there on.
                return attribute == TextPattern.FontSizeAttribute ? (object)(_position < 5 ? 12.0 : 14.0) : null;
            }

            public int Move(AutomationTextUnit unit, int count, bool stopWhenAttributeDifferent, ITextPointerInteropProvider limit)
            {
                // The unit, stopWhenAttributeDifferent and limit are ignored; the target is
                // clamped to 0 through the text length, and the distance actually moved is
                // returned. From 9, a move of +6 stops at 11 and returns 2.
                int target = Math.Max(0, Math.Min(_text.Text.Length, _position + count));
                int moved = target - _position;
                _position = target;
                return moved;
            }

            public ITextPointerInteropProvider FindAttributeValue(AutomationTextAttribute attribute, object value, bool forward, ITextPointerInteropProvider limit) { return null; }

            public string GetText(int maxLength, ITextPointerInteropProvider limit)
            {
                // A negative maxLength, or a limit before this pointer, gives Substring a negative
                // length, and it throws ArgumentOutOfRangeException.
                int end = Math.Min(limit == null ? _text.Text.Length : ((TextPointer)limit)._position, _position + maxLength);
                return _text.Text.Substring(_position, end - _position);
            }

            public Rect GetCharacterBoundingRectangle() { return Rect.Empty; }

            public int Compare(ITextPointerInteropProvider textPointer)
            {
                // The argument must be a TextPointer or the cast throws; the result is only ever
                // -1, 0 or 1.
                return Math.Sign(_position - ((TextPointer)textPointer)._position);
            }
        }
    }
}
