/*
 * Event data for a finished download of an investigation file's data. It bundles the loading
 * operation context that started the load with the local path of the downloaded file. Both values
 * are stored as passed, without validation, and remain settable.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.BusinessEntities
{
        public class InvestigationFileDataDownloadedEventArgs : EventArgs
        {
                private IInvestigationFileLoadingOperationContext m_Context;
                private string m_FilePath;

                /// <summary>
                /// filePath is kept verbatim; it is not checked for existence or normalized.
                /// </summary>
                public InvestigationFileDataDownloadedEventArgs(IInvestigationFileLoadingOperationContext context,string filePath)
                {
                        m_Context = context;
                        m_FilePath = filePath;
                }
                

                public IInvestigationFileLoadingOperationContext Context
                {
                        get { return m_Context; }
                        set { m_Context = value; }
                }
                public string FilePath
                {
                        get { return m_FilePath; }
                        set { m_FilePath = value; }
                }
        }
}
