/*
 * Plain settings holder with public fields; only the type and bit rate have non-zero defaults.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
  public class LruConfig
  {
    public int m_ConfigID;
    public string m_Desc;
    public int m_LruType = 4;
    public float m_FrameRate;
    public int m_Resolution;
    public int m_QFactor;
    public int m_BitRate = 2000;

    public LruConfig()
    { }

  }
}
