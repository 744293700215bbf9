using System;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
  /// <summary>
  /// S5K Camera resolutions
  /// </summary>
  public class S5KResolution
  {
    /// <summary>
    /// Camera standard: NTSC, PAL or both
    /// </summary>
    public enum Standard { NONE = 0, PAL = 1, NTSC = 2, ALL = 3 }

    /// <summary>
    /// Width in pixel
    /// </summary>
    public int Width;

    /// <summary>
    /// Heigth in pixel
    /// </summary>
    public int Height;

    /// <summary>
    /// Max FPs
    /// </summary>
    public double MaxFps;

    /// <summary>
    /// Not used for now
    /// </summary>
    public int QMax;

    /// <summary>
    /// Not used for now
    /// </summary>
    public int QMin;

    /// <summary>
    /// bandwdth per frame in kbps
    /// </summary>
    public double BitPerFrame;

    /// <summary>
    /// Max stream supported by the camera
    /// </summary>
    public int MaxStream;

    /// <summary>
    /// Camera standards supported
    /// </summary>
    public Standard Std;

    /// <summary>
    /// Create a S5K resolution object
    /// </summary>
    /// <param name="width">Width</param>
    /// <param name="height">Height</param>
    /// <param name="fps">Maximun fps</param>
    /// <param name="qmin">unused for now</param>
    /// <param name="qmax">unused for now</param>
    /// <param name="bpf">Bps per frame</param>
    /// <param name="maxStream">Max stream supported by the camera</param>
    /// <param name="std">Camera standard supported</param>
    public S5KResolution(int width, int height, int fps, int qmin, int qmax, double bpf, int maxStream, Standard std)
    {
      // The fps argument is an int, so MaxFps only ever holds whole-number rates even though the
      // field is a double.
      Width = width;
      Height = height;
      MaxFps = fps;
      // The constructor takes qmin before qmax but assigns QMax first; callers must pass them in
      // parameter order, not field order.
      QMax = qmax;
      QMin = qmin;
      BitPerFrame = bpf;
      MaxStream = maxStream;
      Std = std;
    }

    /// <summary>
    /// Equal?
    /// </summary>
    /// <param name="checkWidth">Width</param>
    /// <param name="checkHeight">Height</param>
    /// <returns>True if the two resolution are equal</returns>
    public bool Match(int checkWidth, int checkHeight)
    {
      // Only width and height are compared; MaxFps, BitPerFrame, MaxStream and Std are ignored, so
      // 704x480 NTSC matches any 704x480 entry.
      return checkWidth == Width && checkHeight == Height;
    }

    /// <summary>
    /// Return a string from this resolution
    /// </summary>
    public override string ToString()
    {
      // For example, 640x480 at 30 fps gives "640x480x30".
      return String.Format("{0}x{1}x{2}", Width, Height, MaxFps);
    }
  }
}
