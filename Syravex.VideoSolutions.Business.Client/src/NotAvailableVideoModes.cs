/*
 * Lists the choices BlackTile, LastImageWithErrorMessage and LastImageWithoutErrorMessage, which
 * take the implicit values 0, 1 and 2.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("F5F3451D-8F11-48AA-BF41-ADC16AA741A0")]
    [Flags]
    public enum NotAvailableVideoModes
	{
        BlackTile,
        LastImageWithErrorMessage,
        LastImageWithoutErrorMessage
	}

}
