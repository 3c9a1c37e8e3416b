/*
 * Drives Form1 through a subclass that raises its mouse and key handlers directly and pumps the
 * message loop, then reads state back from the form's Label and BitClass child controls. Shown
 * builds and displays a form, and each test disposes it with using. Row count is taken from the
 * number of labels, and coins per row from coins divided by labels.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace coinBits.Tests
{
    // Form1 keeps its row and column counts in static fields, so each test asserts on what
    // changes or goes round a whole cycle. The tests of one class run one after another.
    public class Form1Tests
    {
        class UserForm : Form1
        {
            public void ClickWith(MouseButtons button)
            {
                OnMouseClick(new MouseEventArgs(button, 1, 1, 1, 0));
                // The handler is called directly instead of through real input, so DoEvents lets
                // queued layout and paint run before any assertion reads sizes or images.
                Application.DoEvents();
            }

            public void Press(Keys key)
            {
                OnKeyDown(new KeyEventArgs(key));
                Application.DoEvents();
            }

            public Label[] Labels { get { return Controls.OfType<Label>().ToArray(); } }
            public BitClass[] Coins { get { return Controls.OfType<BitClass>().ToArray(); } }
            /// <summary>
            /// Assumes one label per row and equal rows, e.g. 12 coins under 3 labels give 4.
            /// </summary>
            public int CoinsPerRow { get { return Coins.Length / Labels.Length; } }
        }

        static UserForm Shown()
        {
            UserForm form = new UserForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void StartShowsFirstRowOfTailsCoins()
        {
            using (UserForm form = Shown())
            {
                Assert.Equal("OnesAndZeros", form.Text);
                Assert.StartsWith("Address: 100\nDec: 0", form.Labels[0].Text);
                Assert.All(form.Coins, c => Assert.False(c.isSet));
                Assert.All(form.Coins, c => Assert.NotNull(c.Image));
            }
        }

        [Fact]
        public void RightClickAddsACoinToEveryRowAndWraps()
        {
            using (UserForm form = Shown())
            {
                int rows = form.Labels.Length;
                for (int i = 0; i < 8; ++i)
                {
                    // Pressing D0 first sets a coin in row zero, so the all-tails check below also
                    // requires the right click to leave no coin set.
                    form.Press(Keys.D0);
                    int before = form.CoinsPerRow;
                    form.ClickWith(MouseButtons.Right);
                    // Counts run 1 to 8 and wrap, e.g. 3 becomes 4 and 8 becomes 1; eight passes
                    // go round a full cycle and leave the static count as found.
                    Assert.Equal(before % 8 + 1, form.CoinsPerRow);
                    Assert.Equal(rows, form.Labels.Length);
                    Assert.All(form.Coins, c => Assert.False(c.isSet));
                }
            }
        }

        [Fact]
        public void LeftClickAddsALabelledRowAndWraps()
        {
            using (UserForm form = Shown())
            {
                for (int i = 0; i < 8; ++i)
                {
                    int before = form.Labels.Length;
                    form.ClickWith(MouseButtons.Left);
                    Assert.Equal(before % 8 + 1, form.Labels.Length);
                    for (int row = 0; row < form.Labels.Length; ++row)
                    {
                        // Row labels are numbered from address 100, one per row.
                        Assert.StartsWith("Address: " + (100 + row), form.Labels[row].Text);
                    }
                }
            }
        }

        [Fact]
        public void ResizeReflowsSquareCoins()
        {
            using (UserForm form = Shown())
            {
                form.ClientSize = new Size(600, 300);
                form.Refresh();
                Application.DoEvents();
                Rectangle client = form.ClientRectangle;
                // A 600 by 300 client with two rows gives min(66, 150), so each coin is 66 square
                // and the first sits one side-width in from the left.
                int side = System.Math.Min(client.Width / 9, client.Height / form.Labels.Length);
                Assert.All(form.Coins, c => Assert.Equal(new Size(side, side), c.Size));
                Assert.Equal(new Point(side, 0), form.Coins[0].Location);
            }
        }

        [Fact]
        public void KeysAddOneToTheirRowAndTheLabelFollows()
        {
            using (UserForm form = Shown())
            {
                while (form.Labels.Length != 2) form.ClickWith(MouseButtons.Left);
                while (form.CoinsPerRow != 3) form.ClickWith(MouseButtons.Right);

                for (int i = 0; i < 4; ++i) form.Press(Keys.D0);
                // Four presses make 4, binary 100, so only the first coin of row zero is heads.
                Assert.Equal(new[] { true, false, false }, form.Coins.Take(3).Select(c => c.isSet));
                Assert.Contains("\nDec: 4\nHex: 4\n", form.Labels[0].Text);

                // Four more make 8, which wraps a three-coin row to 0.
                for (int i = 0; i < 4; ++i) form.Press(Keys.D0);
                Assert.All(form.Coins, c => Assert.False(c.isSet));
                Assert.Contains("\nDec: 0\n", form.Labels[0].Text);

                // With two rows D1 adds one to row 1 and D5 changes nothing, so only the last coin
                // is heads.
                form.Press(Keys.D1);
                form.Press(Keys.D5);
                Assert.Equal(new[] { false, false, false, false, false, true },
                             form.Coins.Select(c => c.isSet));
            }
        }
    }
}
