/*
 * Represents a keyboard as a security member whose name and id come from its SDK object. It takes
 * its system-configuration and multisite rights from the groups it belongs to, passing as soon as
 * any one of them has the right. Resetting hands the membership reset to the manager.
 */
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
  public class KeyboardSecurityEntity : SecurityEntity
  {
    private IExKeyboard m_sdkKeyboard; // SDK object

    internal KeyboardSecurityEntity(IExKeyboard keyboard)
      : base()
    {
      m_sdkKeyboard = keyboard;
    }

    internal IExKeyboard SDKKeyboard
    {
      get { return m_sdkKeyboard; }
      set { m_sdkKeyboard = value; }
    }

    #region Security Entity Interface Implementation
    public override string Id
    {
      // The id is read through the security-member interface of the keyboard object, and null
      // reads as an empty string.
      get { return ((IExSecurityMember)m_sdkKeyboard).ResourceID == null ? string.Empty : ((IExSecurityMember)m_sdkKeyboard).ResourceID; }
    }

    public override string Name
    {
      get { return m_sdkKeyboard.Name == null ? string.Empty : m_sdkKeyboard.Name; }
      set { m_sdkKeyboard.Name = value; }
    }

    public override bool HasSystemConfigurationPermission()
    {
      // A keyboard has no permissions of its own, so the first group that grants the right
      // decides.
      foreach (GroupSecurityEntity group in GetGroups())
      {
        if (group.HasSystemConfigurationPermission())
        {
          return true;
        }
      }
      return false;
    }

    public override bool HasMultisiteManagementPermission()
    {
      foreach (GroupSecurityEntity group in GetGroups())
      {
        if (group.HasMultisiteManagementPermission())
        {
          return true;
        }
      }
      return false;
    }

    public override void Reset()
    {
      // Without a manager there is no membership to reset, so the call does nothing.
      if (Manager == null)
      {
        return;
      }
      Manager.ResetMembership(this);
    }
    #endregion

  }
}
