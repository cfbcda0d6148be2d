/*
 * Shows properties in a list view, either every property or only those with one client number,
 * loaded through returnProperties and displayed by address. Each row carries the property's Number
 * in its Tag. Pressing Return copies the selected row's Number into PropertyNumber and disposes
 * the form, so a caller reads PropertyNumber after the form closes. If Return never succeeds,
 * PropertyNumber keeps 0 unless it is set through the property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LawnMower_Manager
{
    public partial class propertyList : Form
    {
        /// <summary>
        /// Set only by a successful Return click or by the setter; 0 until then.
        /// </summary>
        private int propertyNumber;
        List<property> propertys;
        int clientNumber;

        public propertyList()
        {
            InitializeComponent();
            propertyListLoad();
        }

        /// <summary>
        /// clientNumber must be assigned before propertyListLoadClient runs, because that method
        /// reads the field to pick the client's properties.
        /// </summary>
        public propertyList(int retrievedClientNumber)
        {
            InitializeComponent();
            clientNumber = retrievedClientNumber;
            propertyListLoadClient();
        }

        void propertyListLoadClient()
        {
            listView1.Items.Clear();
            propertys = new List<property>();
            returnProperties retrieveProperties = new returnProperties(clientNumber);
            propertys = retrieveProperties.PropertyList;
            progressBar1.Value = 0;
            // Maximum equals the row count and Value becomes i + 1 on each pass, so the bar ends
            // full. With zero properties, Maximum and Value are both 0 and the loop is skipped.
            progressBar1.Maximum = propertys.Count;
            progressBar1.Visible = true;

            for (int i = 0; i < propertys.Count; i++)
            {
                System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem();
                listItem.Text = propertys[i].Address;
                // Tag keeps the Number so button1_Click can turn the chosen row back into a
                // property number.
                listItem.Tag = propertys[i].Number;
                listView1.Items.Add(listItem);
                progressBar1.Value = i + 1;
            }

            progressBar1.Visible = false;

            foreach (ListViewItem listItem in listView1.Items)
            {
                // Indexes 0, 2, 4 and so on get the tint, so rows alternate starting with the
                // first.
                if (listItem.Index % 2 == 0)
                {
                    listItem.BackColor = Color.Aqua;
                }
            }
        }

        /// <summary>
        /// Same steps as propertyListLoadClient, but the parameterless returnProperties loads every
        /// property.
        /// </summary>
        void propertyListLoad()
        {
            listView1.Items.Clear();
            propertys = new List<property>();
            returnProperties retrieveProperties = new returnProperties();
            propertys = retrieveProperties.PropertyList;
            progressBar1.Value = 0;
            progressBar1.Maximum = propertys.Count;
            progressBar1.Visible = true;

            for (int i = 0; i < propertys.Count; i++)
            {
                System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem();
                listItem.Text = propertys[i].Address;
                listItem.Tag = propertys[i].Number;
                listView1.Items.Add(listItem);
                progressBar1.Value = i + 1;
            }

            progressBar1.Visible = false;

            foreach (ListViewItem listItem in listView1.Items)
            {
                if (listItem.Index % 2 == 0)
                {
                    listItem.BackColor = Color.Aqua;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedItems[0] throws when nothing is selected. The bare catch below turns
                // that, or any other failure, into the message and leaves the form open.
                propertyNumber = int.Parse(listView1.SelectedItems[0].Tag.ToString());
                Dispose();
            }
            catch
            {
                MessageBox.Show("You didn't select anything", "Error");
            }
        }

        public int PropertyNumber
        {
            get { return propertyNumber; }
            set { propertyNumber = value; }
        }
    }
}
