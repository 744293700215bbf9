/*
 * A fixed pseudo-group whose id and name are stored locally rather than read from an SDK group.
 * Every membership, rename and delete option is switched off, it never reports itself as the
 * administrators group, and it is marked as not editable.
 */
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
  public class SpecialGroupEntity : GroupSecurityEntity
  {
    private string m_id = string.Empty;
    private string m_name = string.Empty;

    public SpecialGroupEntity(string id, string name)
      : base()
    {
      m_id = id;
      m_name = name;
      // The base class stores this field; setting it to false makes the group read-only.
      m_isEditable = false;
    }


    #region Security Entity Interface Implementation
    public override string Id
    {
      // The id comes from the constructor and cannot change, while the name can still be set in
      // code.
      get { return m_id; }
    }

    public override string Name
    {
      get { return m_name; }
      set { m_name = value; }
    }

    public override bool CanAddMember
    {
      // With both membership flags false, CanAddThisMember and CanRemoveThisMember return false
      // without consulting the manager.
      get { return false; }
    }

    public override bool CanRemoveMember
    {
      get { return false; }
    }

    public override bool IsRenamable
    {
      get { return false; }
    }

    public override bool IsDeletable
    {
      get { return false; }
    }

    public override bool IsAdministratorsGroup
    {
      get { return false; }
    }
    #endregion


  }
}
