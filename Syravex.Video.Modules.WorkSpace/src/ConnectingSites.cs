/*
 * Shows a small modal dialog while the user's credentials are used to log in to a list of site
 * endpoints, one at a time. On load the form has its presenter queue the endpoints and start the
 * first login on a thread-pool thread. Each login ends in the SiteAdded event topic or in the
 * service's ConnectToSiteFailed event. Both handlers dequeue the next endpoint, so sites are tried
 * strictly in sequence. When the queue is empty the presenter unsubscribes and sets the dialog
 * result to OK through the view, which closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Workspace.Translators;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;


namespace Syravex.Video.Modules.WorkSpace
{
    [SmartPart]
    public class ConnectingSites : Form, IConnectingSites
    {
        #region Fields

        private ConnectingSitesPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;

        #endregion //Fields

        #region Constructor

        public ConnectingSites()
        {
            InitializeComponent();
            
            // The presenter must exist before OnLoad runs, since OnLoad and the Load handler both
            // call into it.
            this.Presenter      = new ConnectingSitesPresenter();
            this.Presenter.View = this;
        }
        #endregion //Constructor

        #region Overridden methods

        /// <summary>
        /// OnViewReady runs before base.OnLoad because base.OnLoad raises Load, whose handler
        /// starts the logins.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #endregion //Overridden methods

        #region Event Handlers

        private void ConnectingSites_Load(object sender, EventArgs e)
        {
            this.Presenter.StartConnectingToSites();
        }

        #endregion //Event Handlers

        #region Public Methods
      
        /// <summary>
        /// The presenter can call this from its worker thread; BeginInvoke reposts the same call to
        /// the UI thread without blocking the caller. Setting DialogResult on a modally shown form
        /// closes it.
        /// </summary>
        public void SetDialogResult(DialogResult res)
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler<DialogResult>  del = SetDialogResult;
                this.BeginInvoke(del, res);
            }
            else
            {
                this.DialogResult = res;
            }
        }

        /// <summary>
        /// Also reached from the worker thread, hence the same marshalling; the auto-sized label is
        /// re-centred after every text change.
        /// </summary>
        public void UpdateMessage(string msg)
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler<string> del = UpdateMessage;
                this.BeginInvoke(del, msg);
            }
            else
            {
                this.label1.Text = msg;
                // Horizontal centring uses the outer form width, vertical centring the client
                // height: a 15-pixel-high text in the 158-pixel client area gives y = (158 - 15) /
                // 2 = 71.5, truncated to 71.
                SizeF resolution = this.CreateGraphics().MeasureString(msg, this.label1.Font);
                float xCord = (this.Width - resolution.Width) / 2;
                float yCord = (this.ClientRectangle.Height - resolution.Height) / 2;

                this.label1.Location = new Point((int)xCord, (int)yCord);
            }
        }

        #endregion //Public Methods

        #region Properties

        /// <summary>
        /// Setting the presenter also points its View back at this form, so any presenter assigned
        /// here is wired like the constructor's.
        /// </summary>
        [CreateNew]
        public ConnectingSitesPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter      = value;
                _presenter.View = this;
            }
        }

        #endregion //Properties

        #region Overridden Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion //Overridden Methods

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectingSites));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(79, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(214, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Login to sites in progress. Please wait....";
            // 
            // ConnectingSites
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(220, 220, 221);
            this.ClientSize = new System.Drawing.Size(373, 158);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectingSites";
            this.ShowInTaskbar = false;
            this.Text = "Review";
            this.Load += new System.EventHandler(this.ConnectingSites_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
    
    /// <summary>
    /// Holds the queue of pending endpoints and the site being handled, which the failure handler
    /// reads to name the endpoint in its message.
    /// </summary>
    public class ConnectingSitesPresenter : Presenter<IConnectingSites>
    {
        #region Nested Classes

        class SiteConnectionInfo
        {
            #region Properties

            public string Endpoint { get; set; }
            public string ID { get; set; }

            #endregion //Properties
        }

        #endregion //Nested Classes

        #region Fields

        /// <summary>
        /// Rebuilt on each StartConnectingToSites and consumed both from the worker thread and from
        /// event handlers.
        /// </summary>
        private SynchronizedQueue<SiteConnectionInfo> m_ConnectionQ;
        private SiteConnectionInfo                                     m_CurrentSite;

        #endregion //Fileds

        #region Public Methods

        /// <summary>
        /// Subscribes before queueing and starting work, so the first login's outcome cannot arrive
        /// unheard. ConnectToSites runs through the delegate's BeginInvoke, so this returns at
        /// once. A null Endpoints list throws in the loop; the error is logged and the
        /// subscriptions removed without any login.
        /// </summary>
        public void StartConnectingToSites()
        {
            try
            {
                this.RegisterToEvents();
                m_ConnectionQ = new SynchronizedQueue<SiteConnectionInfo>();
                foreach (var endpoint in this.Endpoints)
                {
                    m_ConnectionQ.Enqueue(new SiteConnectionInfo() { Endpoint = endpoint });
                }

                GenericEventHandler del = this.ConnectToSites;
                del.BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                this.UnRegisterFromEvents();
            }
        }

        #endregion //Public Methods

        #region Private Methods

        private void RegisterToEvents()
        {
            this.SiteManagerService.ConnectToSiteFailed += new GenericEventHandler<LoginError>(this.OnConnectToSiteFailed);
            // ThreadOption.UserInterface runs OnSiteAdded on the UI thread, so logins started from
            // it run there too.
            this.WorkItem.EventTopics["SiteAdded"].AddSubscription(this, "OnSiteAdded", this.WorkItem, ThreadOption.UserInterface);
        }

        private void UnRegisterFromEvents()
        {
            this.SiteManagerService.ConnectToSiteFailed -= new GenericEventHandler<LoginError>(this.OnConnectToSiteFailed);
            this.WorkItem.EventTopics["SiteAdded"].RemoveSubscription(this, "OnSiteAdded");
        }

        /// <summary>
        /// Handles one endpoint and returns; that endpoint's outcome triggers the next call. An
        /// empty queue, including one cleared after a timeout, ends the dialog.
        /// </summary>
        private void ConnectToSites()
        {
            if (m_ConnectionQ.Count > 0)
            {
                m_CurrentSite = m_ConnectionQ.Dequeue();
                this.LoginToSite(m_CurrentSite);
            }
            else
            {
                Close();
            }
          
        }

        /// <summary>
        /// An empty endpoint is reported as unreachable through the failure handler; a null id from
        /// AddSite moves straight to the next endpoint; a non-null id starts ConnectToSite and
        /// waits for SiteAdded or ConnectToSiteFailed; an exception shows the generic login error
        /// and continues.
        /// </summary>
        private void LoginToSite(SiteConnectionInfo site)
        {
            
            try
            {
                this.View.UpdateMessage( ReviewLocalizationManager.Instance.LocalizeString("login to site") + " " + site.Endpoint + " " 
                                       + ReviewLocalizationManager.Instance.LocalizeString("in progress") + ". " + ReviewLocalizationManager.Instance.LocalizeString("please wait..."));
                string userName                          = UserInformationService.UserName;
                string password                          = string.Empty;
                // The stored password is a secure string, converted to plain text only when
                // present; otherwise an empty password is passed.
                if (UserInformationService.Password != null)
                {
                    password = SecurityHelper.ConvertToUnsecureString(UserInformationService.Password);
                }
                if (string.IsNullOrEmpty(site.Endpoint))
                {
                    OnConnectToSiteFailed(LoginError.SiteCannotBeReached);
                    return;
                }

                string siteId = this.SiteManagerService.AddSite(site.Endpoint, userName, password);
                if (siteId != null)
                {
                    site.ID      = siteId;
                    this.SiteManagerService.ConnectToSite(siteId);
                }
                else
                {
                    ConnectToSites();
                }
                
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(LoginConstants.LoginErrorText, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ConnectToSites();
            }
  
        }

        #endregion //Private Methods

        #region Event Handling

        public void OnSiteAdded(object sender, EventArgs<IReviewSiteInformation> args)
        {
            this.ConnectToSites();
        }

        /// <summary>
        /// Logs and shows the failure for m_CurrentSite with the text for the error code, then
        /// continues with the next endpoint.
        /// </summary>
        private void OnConnectToSiteFailed(LoginError error)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error connecting to site: " + m_CurrentSite.Endpoint);
            string str = AuthenticationErrorsHelper.GetAuthenticationErrorText(error);
            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error connecting to site") + ": " + m_CurrentSite.Endpoint + Environment.NewLine + str, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            // A timeout empties the queue, so the following ConnectToSites call closes the dialog
            // instead of trying the remaining sites.
            if (error == LoginError.TimeOut)
            {
                m_ConnectionQ.Clear();
            }

            ConnectToSites();
        }

        #endregion //Event Handling

        #region Properties

        /// <summary>
        /// Both services are looked up on every access from the shared helper's work item, not from
        /// this presenter's WorkItem.
        /// </summary>
        IUserInformationService UserInformationService
        {
            get
            {
                return ReviewHelper.Instance.WorkItem.Services.Get<IUserInformationService>();
            }
        }

        ISitesManagerService SiteManagerService
        {
            get
            {
                return ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
            }
        }


        /// <summary>
        /// Tried in list order; an empty list closes the dialog as soon as the worker starts.
        /// </summary>
        public List<string> Endpoints { get; set; }

        #endregion //Properties

        #region Private Method

        /// <summary>
        /// After unsubscribing, later SiteAdded or failure events no longer reach this presenter;
        /// the result is OK however many logins succeeded.
        /// </summary>
        private void Close()
        {
            this.UnRegisterFromEvents();
            this.View.SetDialogResult(System.Windows.Forms.DialogResult.OK);
        }

        #endregion
    }
}
