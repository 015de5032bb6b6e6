using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using Xunit;

namespace AutomationTests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so every test gets a
    /// fresh window and an empty message log.
    /// </summary>
    public class InputTests : IDisposable
    {
        // The window is at (100, 100) on the desktop; messages are logged as "msg wParam lParam".
        private readonly TestApp _app = new TestApp();

        public void Dispose()
        {
            _app.Dispose();
        }

        [Fact]
        public void MouseReachesTheWindowAtTheClientPoint()
        {
            // Desktop (150, 130) is client (50, 30) for a window at (100, 100). lParam packs y in
            // the high word and x in the low word: 0x1E0032.
            Input.MoveTo(new Point(150, 130));
            // Absolute (160, 140) is client (60, 40), which is 0x28003C. 0x200 is the move and
            // 0x204 the right button down.
            Input.SendMouseInput(160, 140, 0, SendMouseInputFlags.Absolute | SendMouseInputFlags.RightDown);
            Assert.Equal(new[] { "200 0 1E0032", "204 0 28003C" }, _app.Messages);
        }

        [Fact]
        public void MoveToAndClickClicksTheClickablePoint()
        {
            // The centre of (120, 120, 20, 10) is (130, 125), which is client (30, 25). That is
            // logged as 0x19001E for the move, left down and left up.
            _app.Root.Add("Button", new Rect(120, 120, 20, 10));
            Input.MoveToAndClick(_app.Element.FirstChild);
            Assert.Equal(new[] { "200 0 19001E", "201 0 19001E", "202 0 19001E" }, _app.Messages);

            // An empty rectangle has no clickable point, so the call throws instead of clicking.
            _app.Root.Children[0].Rect = Rect.Empty;
            Assert.Throws<NoClickablePointException>(() => Input.MoveToAndClick(_app.Element.FirstChild));
        }

        [Fact]
        public void KeysGoToTheFocusWindowWithTheirVirtualKey()
        {
            _app.Element.SetFocus();
            Input.SendKeyboardInput(Key.A, true);
            // In 0xC1530001, bits 31 and 30 mark released and previously down, bit 24 marks
            // extended, 0x53 sits in bits 16 to 23, and the repeat count is 1.
            Input.SendKeyboardInput(Key.Delete, false);
            // A: scan code 0x1E; Delete: scan code 0x53, extended, key up
            Assert.Equal(new[] { "100 41 1E0001", "101 2E C1530001" }, _app.Messages);
        }

        [Fact]
        public void UnicodeStringGivesCharacters()
        {
            _app.Element.SetFocus();
            // Each UTF-16 unit arrives as a character message with its code: 'h' is 0x68 and 'é'
            // is 0xE9.
            Input.SendUnicodeString("hé");
            Assert.Equal(new[] { "102 68 1", "102 E9 1" }, _app.Messages);
        }

        [Fact]
        public void AsyncKeyStateReadsAKeyPressedThroughInput()
        {
            Input.SendKeyboardInput(Key.B, true);
            Assert.True(Input.GetAsyncKeyState(Key.B));
            Input.SendKeyboardInput(Key.B, false);
            Input.SendKeyboardInput(Key.B, true);
            Input.SendKeyboardInput(Key.B, false);
            // up now, but pressed since the last read
            Assert.False(Input.GetAsyncKeyState(Key.B));
            // up and not pressed since the last read
            Assert.False(Input.GetAsyncKeyState(Key.B));
        }
    }
}
