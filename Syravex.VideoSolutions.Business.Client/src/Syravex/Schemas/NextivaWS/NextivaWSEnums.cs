using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Syravex.Schemas.NextivaWS
{
  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DataContract(Name = "Status", Namespace = "http://schemas.vendor.example/2010/04/12/NextivaWS/")]
  internal enum Status : int
  {
    [EnumMember]
    Unknown = 0,
    [EnumMember]
    Stopped = 1,
    [EnumMember]
    StartPending = 2,
    [EnumMember]
    StopPending = 3,
    [EnumMember]
    Running = 4,
    [EnumMember]
    ContinuePending = 5,
    [EnumMember]
    PausePending = 6,
    [EnumMember]
    Paused = 7,
  }

  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DataContract(Name = "StillImageFormat", Namespace = "http://schemas.vendor.example/2010/04/12/NextivaWS/")]
  internal enum StillImageFormat : int
  {
    [EnumMember]
    JpegLow = 0,
    [EnumMember]
    JpegMedium = 1,
    [EnumMember]
    JpegHigh = 2,
    [EnumMember]
    JpegMaximum = 3,
    [EnumMember]
    Png24 = 4,
  }

  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DataContract(Name = "StillImageResize", Namespace = "http://schemas.vendor.example/2010/04/12/NextivaWS/")]
  internal enum StillImageResize : int
  {
    [EnumMember]
    NoResize = 0,
    [EnumMember]
    ExactXYSize = 1,
    [EnumMember]
    ExactXSizeKeepAspectRatioOnY = 2,
    [EnumMember]
    ExactYSizeKeepAspectRatioOnX = 3,
  }

  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DataContract(Name = "StorageUse", Namespace = "http://schemas.vendor.example/2010/04/12/NextivaWS/")]
  internal enum StorageUse : int
  {
    [EnumMember]
    NonNextiva = 0,
    [EnumMember]
    NextivaApplicative = 1,
    [EnumMember]
    NextivaMediaStorageRecorder = 2,
    [EnumMember]
    NextivaMediaStorageArchive = 3,
    [EnumMember]
    NextivaMediaStorageEsm = 4,
  }
}
