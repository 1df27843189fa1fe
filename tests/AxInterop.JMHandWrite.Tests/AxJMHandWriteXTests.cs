using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JMHandWrite;
using Xunit;
namespace AxJMHandWrite.Tests
{
    /// <summary>
    /// Each job of the wrapper, hosted on a shown Form as a program hosts it, with the stand-in
    /// control in stubs/ playing the pen.
    /// </summary>
    public class AxJMHandWriteXTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly AxJMHandWriteX pad = new AxJMHandWriteX();
        public AxJMHandWriteXTests()
        {
            this.form.Controls.Add(this.pad);
        }
        public void Dispose()
        {
            this.form.Dispose();
        }
        /// <summary>
        /// Showing the form creates the wrapper's handle, which is when the control is made; IsType
        /// fails the test if GetOcx gives null or another type, and returns the control typed for
        /// direct checks.
        /// </summary>
        private JMHandWriteX Host()
        {
            this.form.Show();
            return Assert.IsType<JMHandWriteX>(this.pad.GetOcx());
        }

        [Fact]
        public void MembersThatNeedTheControlThrowUntilItIsHosted()
        {
            var calls = new Action[]
            {
                () => { int v = this.pad.MaxResult; },
                () => this.pad.MaxResult = 1,
                () => { int v = this.pad.PenColor; },
                () => this.pad.PenColor = 1,
                () => { int v = this.pad.PenWidth; },
                () => this.pad.PenWidth = 1,
                () => this.pad.ClearStroke(),
                () => this.pad.InitHandWrite(1),
            };
            foreach (Action call in calls)
            {
                Assert.Throws<AxJMHandWriteX.InvalidActiveXStateException>(call);
            }
            // Hosting afterwards checks that the failed calls still leave the wrapper able to
            // create its control.
            Host();
        }

        [Fact]
        public void EnabledKeepsTheBaseValueUntilHostedThenUsesTheControl()
        {
            // Before hosting, Enabled is expected to come from the Control base; after hosting,
            // writes go to the control and reads come back from it, checked both ways.
            this.pad.Enabled = false;
            Assert.False(this.pad.Enabled);
            JMHandWriteX ocx = Host();
            this.pad.Enabled = false;
            Assert.False(ocx.Enabled);
            ocx.Enabled = true;
            Assert.True(this.pad.Enabled);
        }

        [Fact]
        public void PenAndMaxResultAreTheControls()
        {
            JMHandWriteX ocx = Host();
            this.pad.PenColor = 0xFF0000;
            this.pad.PenWidth = 3;
            this.pad.MaxResult = 10;
            Assert.Equal((0xFF0000, 3, 10), (ocx.PenColor, ocx.PenWidth, ocx.MaxResult));
            Assert.Equal((0xFF0000, 3, 10), (this.pad.PenColor, this.pad.PenWidth, this.pad.MaxResult));
        }

        [Fact]
        public void InitHandWriteHandsTheControlTheHandle()
        {
            JMHandWriteX ocx = Host();
            this.pad.InitHandWrite(this.form.Handle.ToInt32());
            Assert.Equal(this.form.Handle.ToInt32(), ocx.HWnd);
        }

        [Fact]
        public void ClearStrokeLeavesNoStrokes()
        {
            JMHandWriteX ocx = Host();
            ocx.Write("a");
            ocx.Write("b");
            this.pad.ClearStroke();
            Assert.Equal(0, ocx.Strokes);
        }

        [Fact]
        public void RecognizerContextReachesHandlersUntilRemoved()
        {
            JMHandWriteX ocx = Host();
            var seen = new List<(object, string)>();
            IJMHandWriteXEvents_OnRecognizerContextEventHandler handler = (sender, e) => seen.Add((sender, e.contextList));
            this.pad.OnRecognizerContext += handler;
            ocx.Write("你 好 妳");
            // A null candidate list is expected to arrive as null, not as an empty string.
            ocx.Write(null);
            this.pad.OnRecognizerContext -= handler;
            // After removal this write must add nothing, so seen holds exactly the two earlier
            // entries.
            ocx.Write("unheard");
            Assert.Equal(new List<(object, string)> { (this.pad, "你 好 妳"), (this.pad, null) }, seen);
        }

        [Fact]
        public void ActivateAndDeactivateRaiseTheirOwnEvents()
        {
            JMHandWriteX ocx = Host();
            var heard = new List<(string, object)>();
            this.pad.OnActivate += (sender, e) => heard.Add(("activate", sender));
            this.pad.OnDeactivate += (sender, e) => heard.Add(("deactivate", sender));
            ocx.Activate();
            ocx.Deactivate();
            Assert.Equal(new List<(string, object)> { ("activate", this.pad), ("deactivate", this.pad) }, heard);
        }

        [Fact]
        public void DisposedWrapperHearsNoMoreStrokes()
        {
            JMHandWriteX ocx = Host();
            int calls = 0;
            this.pad.OnRecognizerContext += (sender, e) => calls++;
            this.pad.Dispose();
            // A wrapper that was never hosted is disposed too, so disposal must not throw with no
            // control and no event connection.
            new AxJMHandWriteX().Dispose();
            ocx.Write("after");
            Assert.Equal(0, calls);
        }
    }
}
