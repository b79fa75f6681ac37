/*
 * Holds one 3x3 block of a Sudoku-style grid as nine integers plus a text color per cell, with -1
 * marking an empty cell. Values move between nine WinForms text boxes and the block: the TextBox
 * constructor reads them in, and Load and Update write them back out. Valid checks that the filled
 * cells hold distinct digits 1 to 9, and Match checks agreement with another block on the cells
 * both have filled. MakePossiblities combines these to list every full, valid block that agrees
 * with a partial one. Cells are addressed row-major throughout, so index = row*3 + col.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace CyneRex
{
    class SodukoSquare
    {
        /// <summary>
        /// Cell values; -1 means empty. Writes through element, the indexers or the int constructor
        /// are not range-checked, so only Valid enforces 1..9.
        /// </summary>
        private int[,] m_array = new int[3, 3];
        /// <summary>
        /// Parallel to m_array and holds the fore color each cell's text box should show.
        /// </summary>
        private Color[,] m_colors = new Color[3,3];
        public SodukoSquare()
        {
            for (int row = 0; row < 3; ++row)
            {
                for (int col = 0; col < 3; ++col)
                {
                    m_array[row, col] = -1;
                    m_colors[row, col] = Color.Black;
                }
            }
        }

        public Color color(int row, int col)
        {
            return m_colors[row, col];
        }

        public void element(int row, int col, int val, Color color)
        {
            m_array[row, col] = val;
            m_colors[row, col] = color;
        }
        
        /// <summary>
        /// Builds a block from nine text boxes given in row-major order and copies each box's fore
        /// color.
        /// </summary>
        public SodukoSquare(TextBox t11, TextBox t12, TextBox t13,
                            TextBox t21, TextBox t22, TextBox t23,
                            TextBox t31, TextBox t32, TextBox t33)
        {
            int a11 = -1, a12 = -1, a13 = -1, a21 = -1;
            int a22 = -1, a23 = -1, a31 = -1, a32 = -1, a33 = -1;
            // TryParse leaves its out value at 0 on failure, so each line resets to -1. Without
            // this, an empty or non-numeric box such as "" or "x" would become a filled 0 instead
            // of an empty cell. A number such as "12" is kept as 12 and only rejected later by
            // Valid.
            if (!int.TryParse(t11.Text, out a11)) a11 = -1;
            if (!int.TryParse(t12.Text, out a12)) a12 = -1;
            if (!int.TryParse(t13.Text, out a13)) a13 = -1;
            if (!int.TryParse(t21.Text, out a21)) a21 = -1;
            if (!int.TryParse(t22.Text, out a22)) a22 = -1;
            if (!int.TryParse(t23.Text, out a23)) a23 = -1;
            if (!int.TryParse(t31.Text, out a31)) a31 = -1;
            if (!int.TryParse(t32.Text, out a32)) a32 = -1;
            if (!int.TryParse(t33.Text, out a33)) a33 = -1;
            m_array[0, 0] = a11; m_colors[0, 0] = t11.ForeColor;
            m_array[0, 1] = a12; m_colors[0, 1] = t12.ForeColor;
            m_array[0, 2] = a13; m_colors[0, 2] = t13.ForeColor;
            m_array[1, 0] = a21; m_colors[1, 0] = t21.ForeColor;
            m_array[1, 1] = a22; m_colors[1, 1] = t22.ForeColor;
            m_array[1, 2] = a23; m_colors[1, 2] = t23.ForeColor;
            m_array[2, 0] = a31; m_colors[2, 0] = t31.ForeColor;
            m_array[2, 1] = a32; m_colors[2, 1] = t32.ForeColor;
            m_array[2, 2] = a33; m_colors[2, 2] = t33.ForeColor;
        }
        
        /// <summary>
        /// Shows the value in black, and shows a blank box for -1.
        /// </summary>
        private void LoadTextBox(TextBox box, int val)
        {
            box.ForeColor = Color.Black;
            if (val != -1)
                box.Text = val.ToString();
            else
                box.Text = "";

        }
        /// <summary>
        /// Writes the value, or a blank for -1, and applies the color in both cases.
        /// </summary>
        private void SetTextBox(TextBox box, int val, Color color)
        {
            if (val != -1)
            {
                box.ForeColor = color;
                box.Text = val.ToString();
            }
            else
            {
                box.Text = "";
                box.ForeColor = color;

            }

        }
        /// <summary>
        /// Resets every stored color to black before filling the boxes. As a result, the boxes show
        /// black text and any colors set through element or the TextBox constructor are lost.
        /// Update, by contrast, keeps them.
        /// </summary>
        public void Load(TextBox t11, TextBox t12, TextBox t13,
                         TextBox t21, TextBox t22, TextBox t23,
                         TextBox t31, TextBox t32, TextBox t33)
        {
            for (int row = 0; row < 3; ++row)
            {
                for (int col = 0; col < 3; ++col)
                {
                    this.m_colors[row, col] = Color.Black;
                }
            }
            SetTextBox(t11, m_array[0, 0], m_colors[0, 0]);
            SetTextBox(t12, m_array[0, 1], m_colors[0, 1]);
            SetTextBox(t13, m_array[0, 2], m_colors[0, 2]);
            SetTextBox(t21, m_array[1, 0], m_colors[1, 0]);
            SetTextBox(t22, m_array[1, 1], m_colors[1, 1]);
            SetTextBox(t23, m_array[1, 2], m_colors[1, 2]);
            SetTextBox(t31, m_array[2, 0], m_colors[2, 0]);
            SetTextBox(t32, m_array[2, 1], m_colors[2, 1]);
            SetTextBox(t33, m_array[2, 2], m_colors[2, 2]);

        }

        /// <summary>
        /// Same mapping as Load, but it leaves m_colors untouched, so each box gets the color
        /// stored for its cell.
        /// </summary>
        public void Update(TextBox t11, TextBox t12, TextBox t13,
                         TextBox t21, TextBox t22, TextBox t23,
                         TextBox t31, TextBox t32, TextBox t33)
        {

            SetTextBox(t11, m_array[0, 0], m_colors[0, 0]);
            SetTextBox(t12, m_array[0, 1], m_colors[0, 1]);
            SetTextBox(t13, m_array[0, 2], m_colors[0, 2]);
            SetTextBox(t21, m_array[1, 0], m_colors[1, 0]);
            SetTextBox(t22, m_array[1, 1], m_colors[1, 1]);
            SetTextBox(t23, m_array[1, 2], m_colors[1, 2]);
            SetTextBox(t31, m_array[2, 0], m_colors[2, 0]);
            SetTextBox(t32, m_array[2, 1], m_colors[2, 1]);
            SetTextBox(t33, m_array[2, 2], m_colors[2, 2]);

        }


        public SodukoSquare(int a11, int a12, int a13, 
                            int a21, int a22, int a23,
                            int a31, int a32, int a33)
        {
            m_array[0, 0] = a11; m_colors[0, 0] = Color.Black;
            m_array[0, 1] = a12; m_colors[0, 1] = Color.Black;
            m_array[0, 2] = a13; m_colors[0, 2] = Color.Black;
            m_array[1, 0] = a21; m_colors[1, 0] = Color.Black;
            m_array[1, 1] = a22; m_colors[1, 1] = Color.Black;
            m_array[1, 2] = a23; m_colors[1, 2] = Color.Black; 
            m_array[2, 0] = a31; m_colors[2, 0] = Color.Black;
            m_array[2, 1] = a32; m_colors[2, 1] = Color.Black;
            m_array[2, 2] = a33; m_colors[2, 2] = Color.Black;         
        }

        /// <summary>
        /// There is no bounds check, so a row or col outside 0..2 throws IndexOutOfRangeException.
        /// </summary>
        public int this[int row, int col]
        {
            get { return m_array[row,col]; }
            set { m_array[row, col] = value; }
        }
        
        /// <summary>
        /// Maps a flat index 0..8 onto the grid. For example, index 5 gives row 5/3 = 1 and col 5%3
        /// = 2.
        /// </summary>
        public int this[int index] {
            get {
                int row = index / 3;
                int col = index % 3;
                return this[row, col];
            }
            set {
                int row = index / 3;
                int col = index % 3;
                this[row, col] = value;
            }
        }

        /// <summary>
        /// Empty cells are skipped. A filled value outside 1..9, such as 0 or 12, fails, and so
        /// does any repeated value, such as two 4s. The Hashtable serves as a set of seen values.
        /// </summary>
        public bool Valid()
        {
            Hashtable test = new Hashtable();
            for (int row = 0; row < 3; ++row)
            {
                for (int col = 0; col < 3; ++col)
                {
                    if (m_array[row, col] != -1)
                    {
                        if (m_array[row, col] <= 0 || m_array[row, col] >= 10)
                            return false;
                        // The Contains test must come before Add, because Hashtable.Add throws on
                        // a duplicate key.
                        if (test.Contains(m_array[row, col]))
                            return false;
                        test.Add(m_array[row, col], m_array[row, col]);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A cell that is -1 in either block acts as a wildcard. Only cells filled in both blocks
        /// must be equal.
        /// </summary>
        public bool Match(SodukoSquare test)
        {
            for (int row = 0; row < 3; ++row)
            {
                for (int col = 0; col < 3; ++col)
                {
                    if (this[row, col] != -1 &&
                        test[row, col] != -1 &&
                        this[row, col] != test[row, col])
                        return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Packs the nine cells in row-major order as decimal digits. For example, the rows 1 2 3 /
        /// 4 5 6 / 7 8 9 give 123456789. A full block of digits 1..9 yields a nine-digit key that
        /// fits in an int, since the largest such key is 987654321. A -1 cell subtracts instead of
        /// adding a digit.
        /// </summary>
        public int hash()
        {
            int key = 0;
            for (int i = 0; i < 9; ++i)
            {
                key *= 10;
                key += this[i];
            }

            return key;
        }

        /// <summary>
        /// Returns every full block whose cells are distinct digits 1..9 and that agrees with
        /// square's filled cells, keyed by hash(). With k empty cells, 9^k candidates are tried;
        /// for an all-empty square, that is 387,420,489. For a valid input, k! blocks survive. If
        /// square already repeats a value or holds one outside 1..9, every candidate fails Valid
        /// and the table comes back empty.
        /// </summary>
        public static Hashtable MakePossiblities(SodukoSquare square)
        {
            Hashtable hash = new Hashtable();
            // Each filled cell is pinned to its own value by setting start and end to it, so its
            // loop runs once. Each empty cell loops over 1..9.
            int[] start = { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            int[] end = { 9, 9, 9, 9, 9, 9, 9, 9, 9 };
            for (int i = 0; i < 9; ++i)
            {
                if (square[i] != -1)
                {
                    start[i] = square[i];
                    end[i] = square[i];
                }
            }

            // Nine nested loops, one per cell in row-major order, cover every combination allowed
            // by start and end.
            for (int b1 = start[0]; b1 <= end[0]; ++b1)
            {
                for (int b2 = start[1]; b2 <= end[1]; ++b2)
                {
                    for (int b3 = start[2]; b3 <= end[2]; ++b3)
                    {
                        for (int b4 = start[3]; b4 <= end[3]; ++b4)
                        {
                            for (int b5 = start[4]; b5 <= end[4]; ++b5)
                            {
                                for (int b6 = start[5]; b6 <= end[5]; ++b6)
                                {
                                    for (int b7 = start[6]; b7 <= end[6]; ++b7)
                                    {
                                        for (int b8 = start[7]; b8 <= end[7]; ++b8)
                                        {
                                            for (int b9 = start[8]; b9 <= end[8]; ++b9)
                                            {
                                                SodukoSquare test =
                                                    new SodukoSquare(b1, b2, b3,
                                                                     b4, b5, b6,
                                                                     b7, b8, b9);
                                                // Because filled cells are pinned, Match always
                                                // holds here, so Valid does the filtering. Distinct
                                                // full blocks give distinct hash keys, so Add never
                                                // meets a duplicate.
                                                if (test.Valid() &&
                                                    test.Match(square))
                                                    hash.Add(test.hash(), test);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return hash;
        }


    }
}
