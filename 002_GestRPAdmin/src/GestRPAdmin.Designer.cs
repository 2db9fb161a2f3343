namespace GestRP_Admin
{
    partial class GestRPAdmin
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfos = new System.Windows.Forms.Label();
            this.lblGroupe = new System.Windows.Forms.Label();
            this.cboGroupes = new System.Windows.Forms.ComboBox();
            this.btnDepose = new System.Windows.Forms.Button();
            this.btnEnonce = new System.Windows.Forms.Button();
            this.btnZoneeleves = new System.Windows.Forms.Button();
            this.btnVidezone = new System.Windows.Forms.Button();
            this.btnArchives = new System.Windows.Forms.Button();
            this.btnProprietaires = new System.Windows.Forms.Button();
            this.lblSousgroupe = new System.Windows.Forms.Label();
            this.txtSousgroupe = new System.Windows.Forms.TextBox();
            this.lblIdgroupe = new System.Windows.Forms.Label();
            this.txtIdgroupe = new System.Windows.Forms.TextBox();
            this.btnTravail = new System.Windows.Forms.Button();
            this.lblDossier = new System.Windows.Forms.Label();
            this.txtDossier = new System.Windows.Forms.TextBox();
            this.lblQuota = new System.Windows.Forms.Label();
            this.txtQuota = new System.Windows.Forms.TextBox();
            this.btnQuotadossier = new System.Windows.Forms.Button();
            this.btnQuotagroupe = new System.Windows.Forms.Button();
            this.btnLirequota = new System.Windows.Forms.Button();
            this.barreProgression = new System.Windows.Forms.ProgressBar();
            this.lblStatut = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfos
            // 
            this.lblInfos.Location = new System.Drawing.Point(12, 12);
            this.lblInfos.Name = "lblInfos";
            this.lblInfos.Size = new System.Drawing.Size(526, 20);
            this.lblInfos.TabIndex = 0;
            this.lblInfos.Text = "";
            // 
            // lblGroupe
            // 
            this.lblGroupe.Location = new System.Drawing.Point(12, 43);
            this.lblGroupe.Name = "lblGroupe";
            this.lblGroupe.Size = new System.Drawing.Size(100, 20);
            this.lblGroupe.TabIndex = 1;
            this.lblGroupe.Text = "Groupe :";
            // 
            // cboGroupes
            // 
            this.cboGroupes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroupes.Location = new System.Drawing.Point(120, 40);
            this.cboGroupes.Name = "cboGroupes";
            this.cboGroupes.Size = new System.Drawing.Size(300, 21);
            this.cboGroupes.TabIndex = 2;
            // 
            // btnDepose
            // 
            this.btnDepose.Location = new System.Drawing.Point(12, 70);
            this.btnDepose.Name = "btnDepose";
            this.btnDepose.Size = new System.Drawing.Size(170, 25);
            this.btnDepose.TabIndex = 3;
            this.btnDepose.Text = "Dossier de dépôt";
            this.btnDepose.UseVisualStyleBackColor = true;
            this.btnDepose.Click += new System.EventHandler(this.btnDepose_Click);
            // 
            // btnEnonce
            // 
            this.btnEnonce.Location = new System.Drawing.Point(190, 70);
            this.btnEnonce.Name = "btnEnonce";
            this.btnEnonce.Size = new System.Drawing.Size(170, 25);
            this.btnEnonce.TabIndex = 4;
            this.btnEnonce.Text = "Dossier d'énoncés";
            this.btnEnonce.UseVisualStyleBackColor = true;
            this.btnEnonce.Click += new System.EventHandler(this.btnEnonce_Click);
            // 
            // btnZoneeleves
            // 
            this.btnZoneeleves.Location = new System.Drawing.Point(368, 70);
            this.btnZoneeleves.Name = "btnZoneeleves";
            this.btnZoneeleves.Size = new System.Drawing.Size(170, 25);
            this.btnZoneeleves.TabIndex = 5;
            this.btnZoneeleves.Text = "Zone élèves";
            this.btnZoneeleves.UseVisualStyleBackColor = true;
            this.btnZoneeleves.Click += new System.EventHandler(this.btnZoneeleves_Click);
            // 
            // btnVidezone
            // 
            this.btnVidezone.Location = new System.Drawing.Point(12, 100);
            this.btnVidezone.Name = "btnVidezone";
            this.btnVidezone.Size = new System.Drawing.Size(170, 25);
            this.btnVidezone.TabIndex = 6;
            this.btnVidezone.Text = "Vider la zone élèves";
            this.btnVidezone.UseVisualStyleBackColor = true;
            this.btnVidezone.Click += new System.EventHandler(this.btnVidezone_Click);
            // 
            // btnArchives
            // 
            this.btnArchives.Location = new System.Drawing.Point(190, 100);
            this.btnArchives.Name = "btnArchives";
            this.btnArchives.Size = new System.Drawing.Size(170, 25);
            this.btnArchives.TabIndex = 7;
            this.btnArchives.Text = "Archiver énoncés et dépôts";
            this.btnArchives.UseVisualStyleBackColor = true;
            this.btnArchives.Click += new System.EventHandler(this.btnArchives_Click);
            // 
            // btnProprietaires
            // 
            this.btnProprietaires.Location = new System.Drawing.Point(368, 100);
            this.btnProprietaires.Name = "btnProprietaires";
            this.btnProprietaires.Size = new System.Drawing.Size(170, 25);
            this.btnProprietaires.TabIndex = 8;
            this.btnProprietaires.Text = "Fixer les propriétaires";
            this.btnProprietaires.UseVisualStyleBackColor = true;
            this.btnProprietaires.Click += new System.EventHandler(this.btnProprietaires_Click);
            // 
            // lblSousgroupe
            // 
            this.lblSousgroupe.Location = new System.Drawing.Point(12, 143);
            this.lblSousgroupe.Name = "lblSousgroupe";
            this.lblSousgroupe.Size = new System.Drawing.Size(100, 20);
            this.lblSousgroupe.TabIndex = 9;
            this.lblSousgroupe.Text = "Sous-groupe :";
            // 
            // txtSousgroupe
            // 
            this.txtSousgroupe.Location = new System.Drawing.Point(120, 140);
            this.txtSousgroupe.Name = "txtSousgroupe";
            this.txtSousgroupe.Size = new System.Drawing.Size(150, 20);
            this.txtSousgroupe.TabIndex = 10;
            // 
            // lblIdgroupe
            // 
            this.lblIdgroupe.Location = new System.Drawing.Point(280, 143);
            this.lblIdgroupe.Name = "lblIdgroupe";
            this.lblIdgroupe.Size = new System.Drawing.Size(30, 20);
            this.lblIdgroupe.TabIndex = 11;
            this.lblIdgroupe.Text = "ID :";
            // 
            // txtIdgroupe
            // 
            this.txtIdgroupe.Location = new System.Drawing.Point(310, 140);
            this.txtIdgroupe.Name = "txtIdgroupe";
            this.txtIdgroupe.Size = new System.Drawing.Size(50, 20);
            this.txtIdgroupe.TabIndex = 12;
            // 
            // btnTravail
            // 
            this.btnTravail.Location = new System.Drawing.Point(368, 138);
            this.btnTravail.Name = "btnTravail";
            this.btnTravail.Size = new System.Drawing.Size(170, 25);
            this.btnTravail.TabIndex = 13;
            this.btnTravail.Text = "Dossier de travail";
            this.btnTravail.UseVisualStyleBackColor = true;
            this.btnTravail.Click += new System.EventHandler(this.btnTravail_Click);
            // 
            // lblDossier
            // 
            this.lblDossier.Location = new System.Drawing.Point(12, 183);
            this.lblDossier.Name = "lblDossier";
            this.lblDossier.Size = new System.Drawing.Size(100, 20);
            this.lblDossier.TabIndex = 14;
            this.lblDossier.Text = "Dossier :";
            // 
            // txtDossier
            // 
            this.txtDossier.Location = new System.Drawing.Point(120, 180);
            this.txtDossier.Name = "txtDossier";
            this.txtDossier.Size = new System.Drawing.Size(418, 20);
            this.txtDossier.TabIndex = 15;
            // 
            // lblQuota
            // 
            this.lblQuota.Location = new System.Drawing.Point(12, 213);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(105, 20);
            this.lblQuota.TabIndex = 16;
            this.lblQuota.Text = "Quota (Go ou non) :";
            // 
            // txtQuota
            // 
            this.txtQuota.Location = new System.Drawing.Point(120, 210);
            this.txtQuota.Name = "txtQuota";
            this.txtQuota.Size = new System.Drawing.Size(60, 20);
            this.txtQuota.TabIndex = 17;
            // 
            // btnQuotadossier
            // 
            this.btnQuotadossier.Location = new System.Drawing.Point(12, 240);
            this.btnQuotadossier.Name = "btnQuotadossier";
            this.btnQuotadossier.Size = new System.Drawing.Size(170, 25);
            this.btnQuotadossier.TabIndex = 18;
            this.btnQuotadossier.Text = "Quota du dossier";
            this.btnQuotadossier.UseVisualStyleBackColor = true;
            this.btnQuotadossier.Click += new System.EventHandler(this.btnQuotadossier_Click);
            // 
            // btnQuotagroupe
            // 
            this.btnQuotagroupe.Location = new System.Drawing.Point(190, 240);
            this.btnQuotagroupe.Name = "btnQuotagroupe";
            this.btnQuotagroupe.Size = new System.Drawing.Size(170, 25);
            this.btnQuotagroupe.TabIndex = 19;
            this.btnQuotagroupe.Text = "Quota des membres du groupe";
            this.btnQuotagroupe.UseVisualStyleBackColor = true;
            this.btnQuotagroupe.Click += new System.EventHandler(this.btnQuotagroupe_Click);
            // 
            // btnLirequota
            // 
            this.btnLirequota.Location = new System.Drawing.Point(368, 240);
            this.btnLirequota.Name = "btnLirequota";
            this.btnLirequota.Size = new System.Drawing.Size(170, 25);
            this.btnLirequota.TabIndex = 20;
            this.btnLirequota.Text = "Lire le quota";
            this.btnLirequota.UseVisualStyleBackColor = true;
            this.btnLirequota.Click += new System.EventHandler(this.btnLirequota_Click);
            // 
            // barreProgression
            // 
            this.barreProgression.Step = 1;
            this.barreProgression.Location = new System.Drawing.Point(12, 280);
            this.barreProgression.Name = "barreProgression";
            this.barreProgression.Size = new System.Drawing.Size(526, 23);
            this.barreProgression.TabIndex = 21;
            // 
            // lblStatut
            // 
            this.lblStatut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatut.Location = new System.Drawing.Point(12, 315);
            this.lblStatut.Name = "lblStatut";
            this.lblStatut.Size = new System.Drawing.Size(526, 40);
            this.lblStatut.TabIndex = 22;
            this.lblStatut.Text = "";
            // 
            // GestRPAdmin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 365);
            this.Controls.Add(this.lblStatut);
            this.Controls.Add(this.barreProgression);
            this.Controls.Add(this.btnLirequota);
            this.Controls.Add(this.btnQuotagroupe);
            this.Controls.Add(this.btnQuotadossier);
            this.Controls.Add(this.txtQuota);
            this.Controls.Add(this.lblQuota);
            this.Controls.Add(this.txtDossier);
            this.Controls.Add(this.lblDossier);
            this.Controls.Add(this.btnTravail);
            this.Controls.Add(this.txtIdgroupe);
            this.Controls.Add(this.lblIdgroupe);
            this.Controls.Add(this.txtSousgroupe);
            this.Controls.Add(this.lblSousgroupe);
            this.Controls.Add(this.btnProprietaires);
            this.Controls.Add(this.btnArchives);
            this.Controls.Add(this.btnVidezone);
            this.Controls.Add(this.btnZoneeleves);
            this.Controls.Add(this.btnEnonce);
            this.Controls.Add(this.btnDepose);
            this.Controls.Add(this.cboGroupes);
            this.Controls.Add(this.lblGroupe);
            this.Controls.Add(this.lblInfos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "GestRPAdmin";
            this.Text = "GestRP Admin";
            this.Load += new System.EventHandler(this.GestRPAdmin_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblInfos;
        private System.Windows.Forms.Label lblGroupe;
        private System.Windows.Forms.ComboBox cboGroupes;
        private System.Windows.Forms.Button btnDepose;
        private System.Windows.Forms.Button btnEnonce;
        private System.Windows.Forms.Button btnZoneeleves;
        private System.Windows.Forms.Button btnVidezone;
        private System.Windows.Forms.Button btnArchives;
        private System.Windows.Forms.Button btnProprietaires;
        private System.Windows.Forms.Label lblSousgroupe;
        private System.Windows.Forms.TextBox txtSousgroupe;
        private System.Windows.Forms.Label lblIdgroupe;
        private System.Windows.Forms.TextBox txtIdgroupe;
        private System.Windows.Forms.Button btnTravail;
        private System.Windows.Forms.Label lblDossier;
        private System.Windows.Forms.TextBox txtDossier;
        private System.Windows.Forms.Label lblQuota;
        private System.Windows.Forms.TextBox txtQuota;
        private System.Windows.Forms.Button btnQuotadossier;
        private System.Windows.Forms.Button btnQuotagroupe;
        private System.Windows.Forms.Button btnLirequota;
        private System.Windows.Forms.ProgressBar barreProgression;
        private System.Windows.Forms.Label lblStatut;
    }
}
