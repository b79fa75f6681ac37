using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace CyneRex
{
    /// <summary>
    /// The main window: one 3×3 box of text boxes, the Check, Fill and Clear buttons, a label
    /// for the answer and a list of the fillings.
    /// </summary>
    class SodukoForm : Form
    {
        // Cells in row-major order, t11 to t33.
        internal TextBox[] m_cells = new TextBox[9];
        internal Button m_check = new Button();
        internal Button m_fill = new Button();
        internal Button m_clear = new Button();
        internal Label m_answer = new Label();
        internal ListBox m_fillings = new ListBox();

        public SodukoForm()
        {
            Text = "Soduko square";
            ClientSize = new Size(250, 320);
            for (int i = 0; i < 9; ++i)
            {
                m_cells[i] = new TextBox();
                m_cells[i].SetBounds(10 + (i % 3) * 40, 10 + (i / 3) * 30, 30, 24);
                Controls.Add(m_cells[i]);
            }
            AddButton(m_check, "Check", 10, new EventHandler(Check));
            AddButton(m_fill, "Fill", 90, new EventHandler(Fill));
            AddButton(m_clear, "Clear", 170, new EventHandler(Clear));
            m_answer.SetBounds(10, 135, 230, 20);
            m_fillings.SetBounds(10, 160, 230, 150);
            Controls.Add(m_answer);
            Controls.Add(m_fillings);
        }

        private void AddButton(Button button, string text, int left, EventHandler click)
        {
            button.Text = text;
            button.SetBounds(left, 100, 70, 26);
            button.Click += click;
            Controls.Add(button);
        }

        /// <summary>
        /// Reads the nine text boxes; text that is not a number is an empty cell.
        /// </summary>
        private SodukoSquare Read()
        {
            return new SodukoSquare(m_cells[0], m_cells[1], m_cells[2],
                                    m_cells[3], m_cells[4], m_cells[5],
                                    m_cells[6], m_cells[7], m_cells[8]);
        }

        private void Check(object sender, EventArgs e)
        {
            m_answer.Text = Read().Valid() ? "Valid" : "Not valid";
        }

        /// <summary>
        /// Lists every filling by its key, lowest first, and shows the lowest one in the box,
        /// with the cells that were empty in blue.
        /// </summary>
        private void Fill(object sender, EventArgs e)
        {
            SodukoSquare square = Read();
            Hashtable possibilities = SodukoSquare.MakePossiblities(square);
            ArrayList keys = new ArrayList(possibilities.Keys);
            keys.Sort();
            m_fillings.Items.Clear();
            m_fillings.Items.AddRange(keys.ToArray());
            m_answer.Text = keys.Count + " fillings";
            if (keys.Count == 0)
                return;
            SodukoSquare lowest = (SodukoSquare)possibilities[keys[0]];
            for (int row = 0; row < 3; ++row)
            {
                for (int col = 0; col < 3; ++col)
                {
                    if (square[row, col] == -1)
                        square.element(row, col, lowest[row, col], Color.Blue);
                }
            }
            square.Update(m_cells[0], m_cells[1], m_cells[2],
                          m_cells[3], m_cells[4], m_cells[5],
                          m_cells[6], m_cells[7], m_cells[8]);
        }

        private void Clear(object sender, EventArgs e)
        {
            new SodukoSquare().Load(m_cells[0], m_cells[1], m_cells[2],
                                    m_cells[3], m_cells[4], m_cells[5],
                                    m_cells[6], m_cells[7], m_cells[8]);
            m_fillings.Items.Clear();
            m_answer.Text = "";
        }
    }
}
