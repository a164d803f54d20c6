/*
 * Builds rows for the entries of nn except key 18, each a top-docked panel holding a label, a text
 * box and, in some time slots, a "_" button. L fills na in descending key order and N fills mz in
 * ascending order, both reading the slot text in mx and an hour derived from it. When a box
 * already named for a key exists, both refresh it instead of adding a row, so they can be called
 * again after nn changes. After L builds its rows, M renumbers na's panels by key, and A can
 * renumber loose text boxes and buttons in na after a key is added or removed. The "_" buttons
 * call RB, which deletes every key but 18 from nn together with the matching panels, in na for
 * rows of na and otherwise in mz, then calls K. L, A, M, N and RB catch their own exceptions and
 * log them through GeneralEvents, so a failure stops the work part way and leaves what was already
 * done in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using System.Linq;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        private void L()
        {
            try
            {
                // The hour is the number before the ':' that follows the first '-' in the exchange
                // time joined to the slot text, so text without a '-' or a non-numeric hour throws
                // and is logged by the catch below.
                int hourval = Convert.ToInt32((Constants.ExchangeTime + this.mx.Text).Split('-')[1].Split(':')[0].Trim());
                // IsCompleteTime is worked out again for each new row and decides whether that row
                // gets a "_" button.
                bool IsCompleteTime = false;

                TextBox TxtParameter = null;
                // Gathers every value box already in na's row panels, each panel's boxes sorted by
                // name; the boxes named txtBackcolor and txtForecolor are left out of the key
                // matching.
                List<TextBox> lstTextboxs = new List<TextBox>();
                foreach (Panel currentPanel in this.na.Controls.OfType<Panel>())
                {
                    foreach (TextBox currentTextBox in currentPanel.Controls.OfType<TextBox>().Where(a => a.Name != "txtBackcolor" && a.Name != "txtForecolor").ToList().OrderBy(a => a.Name).ToList())
                    {
                        lstTextboxs.Add(currentTextBox);
                    }
                }

                if (lstTextboxs != null && lstTextboxs.Count > 0)
                    TxtParameter = lstTextboxs.First();

                // Keys run from highest to lowest and key 18 never gets a row. Each new panel is
                // added at the end of na's controls, and top docking places the last-added panel
                // highest, so the rows appear in ascending key order.
                foreach (int currentKey in this.nn.Keys.Where(a => a != 18).OrderByDescending(a => a).ToList())
                {
                    if (lstTextboxs != null && lstTextboxs.Count > 0)
                    {
                        TxtParameter = lstTextboxs.First();
                        // When a row for this key already exists, that row's box is refreshed
                        // from its own Tag, and no new panel is made.
                        if (lstTextboxs.Any(a => a.Name.Split('_').Last() == currentKey.ToString()))
                        {
                            TextBox existingBox = lstTextboxs.First(a => a.Name.Split('_').Last() == currentKey.ToString());
                            // The Tag holds the key the box was built for; if that key is no
                            // longer in nn, the box keeps its current text.
                            if (!this.nn.ContainsKey(int.Parse(existingBox.Tag.ToString())))
                                continue;
                            existingBox.Text = this.nn[int.Parse(existingBox.Tag.ToString())].ToString();
                            // On refresh a value of -1 is shown as an empty box, while a new row
                            // below blanks 0 instead.
                            if (existingBox.Text == "-1")
                                existingBox.Text = "";
                            continue;
                        }
                    }

                    // && binds tighter than ||, so this reads as (more than 3 after the key and
                    // slot "8 : 00 - 8 : 30") or (the same with slot "8 : 30 - 9 : 00"). For
                    // example, hourval 12 and key 8 give 4, so the row gets a button in either
                    // slot, while key 9 gives 3 and no button.
                    if ((hourval - currentKey) > 3 && this.mx.Text == "8 : 00 - 8 : 30" || (hourval - currentKey) > 3 && this.mx.Text == "8 : 30 - 9 : 00")
                    {
                        IsCompleteTime = true;
                    }
                    else
                    {
                        IsCompleteTime = false;
                    }

                    Label lblVariablenames = new Label();
                    lblVariablenames.Name = "lbl_" + currentKey;
                    lblVariablenames.Left = 18;
                    lblVariablenames.Top = 5;
                    // For key 9 in slot "8 : 00 - 8 : 30" the label reads "8 : 00 - 8 : 30,9".
                    lblVariablenames.Text = this.mx.Text + "," + currentKey.ToString();

                    TextBox TxtVariables = new TextBox();
                    // The name ends in "_" plus the key, which the refresh check above matches,
                    // and the Tag keeps the key as an int for that refresh path.
                    TxtVariables.Name = "txt_" + currentKey;
                    TxtVariables.Tag = currentKey;
                    TxtVariables.Width = 70;
                    TxtVariables.Height = 21;
                    TxtVariables.Left = 200;
                    TxtVariables.Top = 2;

                    // A stored 0 is shown as an empty box.
                    if (this.nn[currentKey] == 0)
                    {
                        TxtVariables.Text = "";
                    }
                    else
                    {
                        TxtVariables.Text = this.nn[currentKey].ToString();
                    }

                    TxtVariables.KeyPress += new KeyPressEventHandler(this.AC);

                    Button btnLink = new Button();
                    // The button object is created for every row but is only set up and added to
                    // the panel when IsCompleteTime holds.
                    if (IsCompleteTime)
                    {
                        btnLink.Name = "btnLink_" + currentKey;
                        btnLink.Width = 18;
                        btnLink.Height = 20;
                        btnLink.Left = TxtVariables.Left + TxtVariables.Width + 10;
                        btnLink.Top = 3;
                        btnLink.Text = "_";
                        btnLink.BackColor = AppColor.SidenBarBackColor;
                        btnLink.ForeColor = AppColor.ControlForeColor;
                        btnLink.Click += new EventHandler(this.RB);
                    }

                    Panel panel = new Panel();
                    panel.Dock = DockStyle.Top;
                    panel.Visible = true;
                    // RB finds the panels to remove by the key after the last '_' in this name,
                    // and M sorts the panels by it.
                    panel.Name = "pnl_" + currentKey;
                    panel.Controls.Add(lblVariablenames);
                    panel.Controls.Add(TxtVariables);
                    if (IsCompleteTime)
                        panel.Controls.Add(btnLink);
                    this.na.Controls.Add(panel);
                    // The new box joins the list, so a later key that matches it refreshes that
                    // box instead of adding a duplicate row.
                    lstTextboxs.Add(TxtVariables);
                }

                // Lines mu and ms up with the row columns: the label at 18 and the 70-wide box at
                // 200.
                this.mu.Left = 18;
                this.ms.Left = 200;
                this.ms.Width = 70;
                // M runs after all rows exist, so the new panels get tab positions in key order.
                this.M();
            }
            catch (Exception exception)
            {
                // The error is logged, not rethrown, so rows added before the failure stay in na.
                GeneralEvents.Reference.UpdateLogInformation(this, "Error : Loading Variables Info. Error Message:" + exception.Message + "," + exception.StackTrace);
            }
        }

        private void A(int nKey,
              string strOperation)
        {
            try
            {
                // A control's tab position is its key's index in this sorted list plus one. For
                // example, with keys 1000, 1030 and 1100 the box named txt_1030 gets TabIndex 2,
                // and a key missing from nn gives IndexOf -1 and so TabIndex 0.
                List<int> lstKeys = this.nn.Keys.ToList().OrderBy(a => a).ToList();
                // Only text boxes placed directly in na are visited, not those inside the row
                // panels. The key is read as the last four characters of the name, so a name
                // shorter than four characters throws, and four characters that are not a number
                // fail in Convert.ToInt32; either way the pass ends in the catch.
                foreach (TextBox currentTextBox in this.na.Controls.OfType<TextBox>().ToList())
                {
                    if (strOperation == "+")
                    {
                        // On "+", a control for the added key takes its sorted position and skips
                        // the rest of the loop body, but only when nKey is in nn.
                        if (currentTextBox.Name.Substring(currentTextBox.Name.Length - 4, 4) == nKey.ToString())
                        {
                            if (this.nn.ContainsKey(nKey))
                            {
                                currentTextBox.TabIndex = lstKeys.IndexOf(nKey) + 1;
                                continue;
                            }
                        }
                    }

                    // A control for any other key is renumbered from its own key, whatever the
                    // operation.
                    if (currentTextBox.Name.Substring(currentTextBox.Name.Length - 4, 4) != nKey.ToString())
                    {
                        currentTextBox.TabIndex = lstKeys.IndexOf(Convert.ToInt32(currentTextBox.Name.Substring(currentTextBox.Name.Length - 4, 4))) + 1;
                    }
                    else if (strOperation == "-")
                    {
                        if (currentTextBox.Name.Substring(currentTextBox.Name.Length - 4, 4) != nKey.ToString())
                        {
                            currentTextBox.TabIndex = currentTextBox.TabIndex - 1;
                        }
                    }
                }

                // Buttons placed directly in na, except btnBackcolor and btnForecolor, are
                // renumbered by the same rules as the text boxes.
                foreach (Button currentButton in this.na.Controls.OfType<Button>().Where(a => a.Name != "btnBackcolor" && a.Name != "btnForecolor").ToList())
                {
                    if (strOperation == "+")
                    {
                        if (currentButton.Name.Substring(currentButton.Name.Length - 4, 4) == nKey.ToString())
                        {
                            if (this.nn.ContainsKey(nKey))
                            {
                                currentButton.TabIndex = lstKeys.IndexOf(nKey) + 1;
                                continue;
                            }
                        }
                    }

                    if (currentButton.Name.Substring(currentButton.Name.Length - 4, 4) != nKey.ToString())
                    {
                        currentButton.TabIndex = lstKeys.IndexOf(Convert.ToInt32(currentButton.Name.Substring(currentButton.Name.Length - 4, 4))) + 1;
                    }
                    else if (strOperation == "-")
                    {
                        if (currentButton.Name.Substring(currentButton.Name.Length - 4, 4) != nKey.ToString())
                        {
                            currentButton.TabIndex = currentButton.TabIndex - 1;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Controls renumbered before a failure keep their new TabIndex, and the rest keep
                // their old one.
                GeneralEvents.Reference.UpdateLogInformation(this, "Error Occurred : ControlPanelText. Error Message :" + exception.Message + "," + exception.StackTrace);
            }
        }

        /// <summary>
        /// Numbers the panels from 1 in numeric order of the key at the end of their names.
        /// Panels without a numeric key come first, in ordinal name order.
        /// </summary>
        private void M()
        {
            try
            {
                int poscounter = 1;
                // For example, panels pnl_1030, pnlBackcolor and pnl_900 get 3, 1 and 2:
                // pnlBackcolor has no numeric key, and 900 comes before 1030 as a number though
                // not as text.
                foreach (Panel currentPanel in this.na.Controls.OfType<Panel>().OrderBy(a => this.PanelKey(a)).ThenBy(a => a.Name).ToList())
                {
                    currentPanel.TabIndex = poscounter;
                    poscounter++;

                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLogInformation(this, "Error Occurred : ControlPanelOrder. Error Message :" + exception.Message + "," + exception.StackTrace);
            }
        }

        /// <summary>
        /// Parses the text after the last '_' in the panel name, or the whole name when it has no
        /// '_'; a name that is not a number maps to int.MinValue, so M puts it before every keyed
        /// panel.
        /// </summary>
        private int PanelKey(Panel panel)
        {
            int key;
            return int.TryParse(panel.Name.Split('_').Last(), out key) ? key : int.MinValue;
        }

        private void N()
        {
            try
            {
                // Parsed the same way as in L, so it throws on the same inputs.
                int hourval = Convert.ToInt32((Constants.ExchangeTime + this.mx.Text).Split('-')[1].Split(':')[0].Trim());
                bool IsCompleteTime = false;

                TextBox TxtParameter = null;
                List<TextBox> lstTextboxs = new List<TextBox>() ;
                // Works on the row panels in mz, with the same box collection and exclusions as L.
                foreach (Panel currentPanel in this.mz.Controls.OfType<Panel>())
                {
                    foreach (TextBox currentTextBox in currentPanel.Controls.OfType<TextBox>().Where(a => a.Name != "txtBackcolor" && a.Name != "txtForecolor").ToList().OrderBy(a => a.Name).ToList())
                    {
                        lstTextboxs.Add(currentTextBox);
                    }
                }

                if(lstTextboxs != null)
                {
                    if(lstTextboxs.Count> 0)
                        TxtParameter = lstTextboxs.First();
                }
                // Keys run from lowest to highest, with key 18 left out. SetChildIndex below moves
                // each new panel to the front of mz's controls, so the top-docked rows also read
                // in ascending key order.
                foreach (int currentKey in this.nn.Keys.Where(a => a != 18).OrderBy(a => a).ToList())
                {
                    if (lstTextboxs != null)
                    {
                        if (lstTextboxs.Count > 0)
                        {
                            TxtParameter = lstTextboxs.Last();
                            if (lstTextboxs.Any(a => a.Name.Split('_').Last() == currentKey.ToString()))
                            {
                                // The box of the matching row is refreshed, using the key in its
                                // Tag.
                                TextBox existingBox = lstTextboxs.First(a => a.Name.Split('_').Last() == currentKey.ToString());
                                // If the key in the Tag is gone from nn, the box keeps its text;
                                // otherwise -1 is blanked as in L.
                                if (!this.nn.ContainsKey(int.Parse(existingBox.Tag.ToString())))
                                    continue;
                                existingBox.Text = this.nn[int.Parse(existingBox.Tag.ToString())].ToString();
                                if (existingBox.Text == "-1")
                                    existingBox.Text = "";
                                continue;
                            }
                        }
                    }

                    // For whole numbers both tests mean the key is greater than hourval, the
                    // reverse of L's rule. For example, hourval 9 with key 10 gives -1 and a
                    // button in either slot, while key 9 gives 0 and none.
                    if ((hourval - currentKey) < 0 && this.mx.Text == "8 : 00 - 8 : 30" || (hourval - currentKey) <= -1 && this.mx.Text == "8 : 30 - 9 : 00")
                    {
                        IsCompleteTime = true;
                    }
                    else
                    {
                        IsCompleteTime = false;
                    }

                    Label lblVariablenames = new Label();
                    lblVariablenames.Name = "lbl_" + currentKey;
                    lblVariablenames.Left = 18;
                    lblVariablenames.Top = 5;
                    this.A(lblVariablenames, currentKey.ToString());

                    TextBox TxtVariables = new TextBox();
                    TxtVariables.Name = "txt_" + currentKey;
                    TxtVariables.Tag = currentKey;
                    TxtVariables.Width = 70;
                    TxtVariables.Height = 21;
                    TxtVariables.Left = 200;
                    TxtVariables.Top = 3;
                    // TabIndex is the key's zero-based position in nn.Keys as enumerated, counting
                    // key 18, not its place in the sorted loop.
                    TxtVariables.TabIndex = this.nn.Keys.ToList().IndexOf(currentKey);

                    if (this.nn[currentKey] == 0)
                    {
                        TxtVariables.Text = "";
                    }
                    else
                    {
                        TxtVariables.Text = this.nn[currentKey].ToString();
                    }

                    TxtVariables.KeyPress += new KeyPressEventHandler(this.AC);

                    Button btnLink = new Button();
                    if (IsCompleteTime == true)
                    {
                        btnLink.Name = "btnLink_" + currentKey;
                        btnLink.Width = 18;
                        btnLink.Height = 20;
                        btnLink.Left = TxtVariables.Left + TxtVariables.Width + 10;
                        btnLink.Top = 3;
                        btnLink.Text = "_";
                        btnLink.BackColor = AppColor.SidenBarBackColor;
                        btnLink.ForeColor = AppColor.ControlForeColor;
                        btnLink.Click += new EventHandler(this.RB);
                    }

                    // Runs only while mu is empty: mu gets the exchange time as a whole number,
                    // and ms gets that key's value, blank for 0, or stays as it is if nn lacks the
                    // key. After the first pass mu holds a number, so later rows skip this step.
                    if (this.mu.Text.Length == 0)
                    {
                        this.mu.Text = Convert.ToInt32(Constants.ExchangeTime).ToString();
                        if (this.nn.ContainsKey(Convert.ToInt32(Constants.ExchangeTime)))
                        {
                            if (this.nn[Convert.ToInt32(Constants.ExchangeTime)] == 0)
                            {
                                this.ms.Text = "";
                            }
                            else
                            {
                                this.ms.Text = "" + this.nn[Convert.ToInt32(Constants.ExchangeTime)];
                            }
                        }
                    }
                    Panel panel = new Panel();
                    panel.Dock = DockStyle.Top;
                    panel.Visible = true;
                    panel.Name = "pnl_" + currentKey;
                    panel.Controls.Add(lblVariablenames);
                    panel.Controls.Add(TxtVariables);
                    if(IsCompleteTime)
                        panel.Controls.Add(btnLink);
                    this.mz.Controls.Add(panel);
                    this.mz.Controls.SetChildIndex(panel, 0);
                    lstTextboxs.Add(TxtVariables);

                }


            }
            catch (Exception exception)
            {
                // The error is logged without rethrowing, so rows made before the failure stay in
                // mz.
                GeneralEvents.Reference.UpdateLogInformation(this, "Error : Loading Variables Info. Error Message:" + exception.Message + "," + exception.StackTrace);
            }
           
        }

        private void B(int nKey,
              string strOperation)
        {
        }

        /// <summary>
        /// A "btnLink_" button in na removes every key except 18 from the dictionary, together with the
        /// panels in na whose name ends in that key.
        /// </summary>
        private void RB(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a Button throws here, and the error is only logged.
                Button button = (Button)sender;
                // A button whose row panel sits in na belongs to a row that L built; any other
                // button named btnLink_ goes to the mz branch below.
                if (button.Name.StartsWith("btnLink_") && button.Parent != null && button.Parent.Parent == this.na)
                {
                    // The loop removes from nn, so it walks a list of keys copied beforehand
                    // rather than Keys itself. Every key except 18 is removed, whichever row's
                    // button was clicked.
                    foreach (int nKey in this.nn.Keys.Where(a => a != 18).OrderBy(a => a).ToList())
                    {
                        if (this.nn.ContainsKey(nKey))
                        {
                            this.nn.Remove(nKey);
                            // Panels are matched on the text after the last '_' in their name and
                            // collected with ToList before removal, so na's controls are not
                            // changed while they are being walked.
                            foreach (Panel currentPane in this.na.Controls.OfType<Panel>().Cast<Control>().OfType<Panel>().Where(a => a.Name.Split('_').Last() == nKey.ToString()).ToList())
                            {
                                this.na.Controls.Remove(currentPane);
                            }
                        }

                        // This check runs inside the loop. nn can only be empty when it held no
                        // key 18, and then every panel in na except pnlBackcolor and pnlForecolor
                        // is removed.
                        if (this.nn.Count == 0)
                        {
                            foreach (Panel currentPane in this.na.Controls.OfType<Panel>().Cast<Control>().OfType<Panel>().Where(a => a.Name != "pnlBackcolor" && a.Name != "pnlForecolor").ToList())
                            {
                                this.na.Controls.Remove(currentPane);
                            }
                        }
                    }
                }
                else if (button.Name.StartsWith("btnLink_"))
                {
                    // The same removal for mz runs from the highest key down, and its empty check
                    // is made once, after the loop.
                    foreach (int nKey in this.nn.Keys.Where(a => a != 18).OrderByDescending(a => a).ToList())
                    {
                        if (this.nn.ContainsKey(nKey))
                        {
                            this.nn.Remove(nKey);
                            foreach (Panel currentPane in this.mz.Controls.OfType<Panel>().Cast<Control>().OfType<Panel>().Where(a => a.Name.Split('_').Last() == nKey.ToString()).ToList())
                            {
                                this.mz.Controls.Remove(currentPane);
                            }
                        }
                    }
                    if (this.nn.Count == 0)
                    {
                        foreach (Panel currentPanel in this.mz.Controls.OfType<Panel>().Cast<Control>().OfType<Panel>().Where(a => a.Name != "pnlBackcolor" && a.Name != "pnlForecolor").ToList())
                        {
                            this.mz.Controls.Remove(currentPanel);
                        }
                    }
                }
                // K runs after either branch, and also when the button's name does not start with
                // btnLink_.
                this.K();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLogInformation(this, "Error Occurred : btnLinkOnClick. Error Message :" + exception.Message + "," + exception.StackTrace);
            }
        }

    }
}
