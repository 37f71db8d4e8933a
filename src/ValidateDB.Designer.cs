using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MiniSqlQuery {
    public class ValidateDB : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblValidateMsg;
        private GroupBox grpRepair;
        private Button btnRepair;
        private RadioButton rdbDeleteCorruptedRows;
        private RadioButton rdbRecoverAllOrFail;
        private RadioButton rdbRecoverAllPossibleRows;
        private string _connectionString;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidateDB));
            this.lblValidateMsg = new System.Windows.Forms.Label();
            this.grpRepair = new System.Windows.Forms.GroupBox();
            this.btnRepair = new System.Windows.Forms.Button();
            this.rdbRecoverAllPossibleRows = new System.Windows.Forms.RadioButton();
            this.rdbRecoverAllOrFail = new System.Windows.Forms.RadioButton();
            this.rdbDeleteCorruptedRows = new System.Windows.Forms.RadioButton();
            this.grpRepair.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblValidateMsg
            // 
            this.lblValidateMsg.AutoSize = true;
            this.lblValidateMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValidateMsg.Location = new System.Drawing.Point(9, 9);
            this.lblValidateMsg.Name = "lblValidateMsg";
            this.lblValidateMsg.Size = new System.Drawing.Size(257, 13);
            this.lblValidateMsg.TabIndex = 0;
            this.lblValidateMsg.Text = "Il database trovato potrebbe essere corrotto";
            // 
            // grpRepair
            // 
            this.grpRepair.Controls.Add(this.btnRepair);
            this.grpRepair.Controls.Add(this.rdbRecoverAllPossibleRows);
            this.grpRepair.Controls.Add(this.rdbRecoverAllOrFail);
            this.grpRepair.Controls.Add(this.rdbDeleteCorruptedRows);
            this.grpRepair.Location = new System.Drawing.Point(12, 31);
            this.grpRepair.Name = "grpRepair";
            this.grpRepair.Size = new System.Drawing.Size(402, 86);
            this.grpRepair.TabIndex = 1;
            this.grpRepair.TabStop = false;
            this.grpRepair.Text = "Opzioni di Ripristino";
            // 
            // btnRepair
            // 
            this.btnRepair.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRepair.Location = new System.Drawing.Point(321, 57);
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(75, 23);
            this.btnRepair.TabIndex = 0;
            this.btnRepair.Text = "Correggi";
            this.btnRepair.UseVisualStyleBackColor = true;
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // rdbRecoverAllPossibleRows
            // 
            this.rdbRecoverAllPossibleRows.AutoSize = true;
            this.rdbRecoverAllPossibleRows.Location = new System.Drawing.Point(6, 65);
            this.rdbRecoverAllPossibleRows.Name = "rdbRecoverAllPossibleRows";
            this.rdbRecoverAllPossibleRows.Size = new System.Drawing.Size(164, 17);
            this.rdbRecoverAllPossibleRows.TabIndex = 2;
            this.rdbRecoverAllPossibleRows.Text = "Correggi tutte le righe possibili";
            this.rdbRecoverAllPossibleRows.UseVisualStyleBackColor = true;
            // 
            // rdbRecoverAllOrFail
            // 
            this.rdbRecoverAllOrFail.AutoSize = true;
            this.rdbRecoverAllOrFail.Checked = true;
            this.rdbRecoverAllOrFail.Location = new System.Drawing.Point(6, 42);
            this.rdbRecoverAllOrFail.Name = "rdbRecoverAllOrFail";
            this.rdbRecoverAllOrFail.Size = new System.Drawing.Size(164, 17);
            this.rdbRecoverAllOrFail.TabIndex = 1;
            this.rdbRecoverAllOrFail.TabStop = true;
            this.rdbRecoverAllOrFail.Text = "Correggi tutte le righe corrotte";
            this.rdbRecoverAllOrFail.UseVisualStyleBackColor = true;
            // 
            // rdbDeleteCorruptedRows
            // 
            this.rdbDeleteCorruptedRows.AutoSize = true;
            this.rdbDeleteCorruptedRows.Location = new System.Drawing.Point(6, 19);
            this.rdbDeleteCorruptedRows.Name = "rdbDeleteCorruptedRows";
            this.rdbDeleteCorruptedRows.Size = new System.Drawing.Size(131, 17);
            this.rdbDeleteCorruptedRows.TabIndex = 0;
            this.rdbDeleteCorruptedRows.Text = "Cancella righe corrotte";
            this.rdbDeleteCorruptedRows.UseVisualStyleBackColor = true;
            // 
            // ValidateDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 125);
            this.Controls.Add(this.grpRepair);
            this.Controls.Add(this.lblValidateMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValidateDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ripristina DB";
            this.grpRepair.ResumeLayout(false);
            this.grpRepair.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        public ValidateDB(string connectionString) {
            _connectionString = connectionString;
            InitializeComponent();
        }

        private void btnRepair_Click(object sender, EventArgs e) {
            try {
                this.Cursor = Cursors.WaitCursor;
                grpRepair.Enabled = false;
                if (!String.IsNullOrEmpty(_connectionString)) {
                    using (var conn = new SqlCeConnection(_connectionString)) {
                        // dichiaro un engine
                        using (var engine = new SqlCeEngine(_connectionString)) {
                            if (rdbDeleteCorruptedRows.Checked) {
                                engine.Repair(_connectionString, RepairOption.DeleteCorruptedRows);
                            }
                            if (rdbRecoverAllOrFail.Checked) {
                                engine.Repair(_connectionString, RepairOption.RecoverAllOrFail);
                            }
                            if (rdbRecoverAllPossibleRows.Checked) {
                                engine.Repair(_connectionString, RepairOption.RecoverAllPossibleRows);
                            }
                            MessageBox.Show("Database riparato correttamente.");
                            this.Hide();
                        }
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            } finally {
                this.Cursor = Cursors.Default;
                grpRepair.Enabled = true;
            }
        }
    }
}
