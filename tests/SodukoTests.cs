/*
 * Tests the window through its own controls and tests SodukoSquare directly, using xUnit. The form
 * tests open a real form, type into its nine text boxes and press buttons with PerformClick. They
 * then read back the answer label, the list of fillings and the cell text and colours. The square
 * tests build squares from nine row-major ints, with -1 for an empty cell, and check validity,
 * matching, the packed key, the fillings and how the boxes are written.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CyneRex
{
    /// <summary>
    /// The window's jobs, through its text boxes, buttons, label and list.
    /// </summary>
    public class SodukoFormTests
    {
        /// <summary>
        /// Fills the cells from the first in row-major order, so fewer than nine strings leave the
        /// rest empty. Show is needed because PerformClick raises Click only on a button that can
        /// be selected, which requires a visible form.
        /// </summary>
        private static SodukoForm Open(params string[] cells)
        {
            SodukoForm form = new SodukoForm();
            form.Show();
            for (int i = 0; i < cells.Length; ++i)
                form.m_cells[i].Text = cells[i];
            return form;
        }

        [Fact]
        public void CheckTellsValidFromNotValid()
        {
            // Cells 0 and 4 both hold 5, so the first check fails; "x" is read as an empty cell.
            // Changing cell 4 to 7 removes the only repeat.
            using (SodukoForm form = Open("5", "3", "x", "6", "5"))
            {
                form.m_check.PerformClick();
                Assert.Equal("Not valid", form.m_answer.Text);
                form.m_cells[4].Text = "7";
                form.m_check.PerformClick();
                Assert.Equal("Valid", form.m_answer.Text);
            }
        }

        [Fact]
        public void FillListsFillingsAndShowsTheLowestInBlue()
        {
            // With 1 to 7 given, the last two cells take 8 and 9 in either order, giving keys
            // 123456789 and 123456798. The lower key puts 8 then 9, and only those filled cells
            // turn blue.
            using (SodukoForm form = Open("1", "2", "3", "4", "5", "6", "7"))
            {
                Color typed = form.m_cells[0].ForeColor;
                form.m_fill.PerformClick();
                Assert.Equal("2 fillings", form.m_answer.Text);
                Assert.Equal(new object[] { 123456789, 123456798 }, new ArrayList(form.m_fillings.Items).ToArray());
                Assert.Equal("8", form.m_cells[7].Text);
                Assert.Equal("9", form.m_cells[8].Text);
                Assert.Equal(Color.Blue, form.m_cells[7].ForeColor);
                Assert.Equal(typed, form.m_cells[0].ForeColor);

                // A 1 in the last cell repeats the first cell, so no filling exists and the list
                // is emptied.
                form.m_cells[8].Text = "1";
                form.m_fill.PerformClick();
                Assert.Equal("0 fillings", form.m_answer.Text);
                Assert.Empty(form.m_fillings.Items);
            }
        }

        [Fact]
        public void ClearEmptiesTheBoxInBlack()
        {
            using (SodukoForm form = Open("1", "2"))
            {
                // Fill runs first so some cells are blue and the list is full; Clear must reset
                // all of them.
                form.m_fill.PerformClick();
                form.m_clear.PerformClick();
                foreach (TextBox cell in form.m_cells)
                {
                    Assert.Equal("", cell.Text);
                    Assert.Equal(Color.Black, cell.ForeColor);
                }
                Assert.Equal("", form.m_answer.Text);
                Assert.Empty(form.m_fillings.Items);
            }
        }
    }

    /// <summary>
    /// The rules of SodukoSquare that the jobs rest on.
    /// </summary>
    public class SodukoSquareTests
    {
        [Fact]
        public void ValidRejectsRepeatsAndDigitsOutsideOneToNine()
        {
            // An empty square is valid; 0 and 10 fail because digits must lie from 1 to 9.
            Assert.True(new SodukoSquare().Valid());
            Assert.True(new SodukoSquare(1, -1, 3, -1, -1, -1, -1, -1, 9).Valid());
            Assert.False(new SodukoSquare(1, -1, 3, -1, -1, -1, -1, -1, 1).Valid());
            Assert.False(new SodukoSquare(0, -1, -1, -1, -1, -1, -1, -1, -1).Valid());
            Assert.False(new SodukoSquare(10, -1, -1, -1, -1, -1, -1, -1, -1).Valid());
        }

        [Fact]
        public void MatchFailsOnlyOnTwoDifferentFilledCells()
        {
            // Cells filled on both sides must agree, and an empty cell on either side matches
            // anything.
            SodukoSquare square = new SodukoSquare(1, -1, 3, -1, -1, -1, -1, -1, -1);
            Assert.True(square.Match(new SodukoSquare(1, 2, -1, -1, -1, -1, -1, -1, -1)));
            Assert.False(square.Match(new SodukoSquare(1, 2, 4, -1, -1, -1, -1, -1, -1)));
        }

        [Fact]
        public void HashPacksTheCellsRowMajor()
        {
            Assert.Equal(123456789, new SodukoSquare(1, 2, 3, 4, 5, 6, 7, 8, 9).hash());
            Assert.Equal(987654321, new SodukoSquare(9, 8, 7, 6, 5, 4, 3, 2, 1).hash());
        }

        [Fact]
        public void MakePossiblitiesKeepsTheGivens()
        {
            // Four empty cells must take 1, 3, 6 and 9 in some order, so 4! = 24 fillings. Each
            // filling's key is its own hash.
            SodukoSquare square = new SodukoSquare(-1, 2, -1, 4, 5, -1, 7, 8, -1);
            Hashtable fillings = SodukoSquare.MakePossiblities(square);
            Assert.Equal(24, fillings.Count);
            foreach (DictionaryEntry entry in fillings)
            {
                SodukoSquare filling = (SodukoSquare)entry.Value;
                Assert.True(filling.Valid() && filling.Match(square));
                Assert.Equal(entry.Key, filling.hash());
            }
            // A 2 in the first cell repeats the second, so no filling remains.
            square[0] = 2;
            Assert.Empty(SodukoSquare.MakePossiblities(square));
        }

        [Fact]
        public void LoadShowsBlackWhereUpdateKeepsTheColours()
        {
            TextBox[] boxes = new TextBox[9];
            for (int i = 0; i < 9; ++i)
                boxes[i] = new TextBox();
            SodukoSquare square = new SodukoSquare();
            // Update writes the text with the cell's own colour, while Load writes the same text
            // in black.
            square.element(0, 0, 5, Color.Red);
            square.Update(boxes[0], boxes[1], boxes[2], boxes[3], boxes[4],
                          boxes[5], boxes[6], boxes[7], boxes[8]);
            Assert.Equal("5", boxes[0].Text);
            Assert.Equal(Color.Red, boxes[0].ForeColor);
            square.Load(boxes[0], boxes[1], boxes[2], boxes[3], boxes[4],
                        boxes[5], boxes[6], boxes[7], boxes[8]);
            Assert.Equal("5", boxes[0].Text);
            Assert.Equal(Color.Black, boxes[0].ForeColor);
        }
    }
}
