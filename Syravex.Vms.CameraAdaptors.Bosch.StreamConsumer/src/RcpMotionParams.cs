/*
 * Holds one motion-detection settings block read from a device and rebuilds it with a new
 * sensitivity, minimum object size and region mask. Load must run first: it keeps the raw bytes,
 * reads the big-endian sensitivity and minimum size and the mask grid size at fixed offsets, and
 * picks margins by model id. Callers then set Sensitivity, Coverage and Rectangles before calling
 * Payload. Rectangles are given in percent of the grid including margins. Payload copies the
 * original bytes and overwrites those fields and the bit mask.
 */
namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Net;
    using Syravex.Vms.ServiceSDK.Common.Loggers;

    public class RcpMotionParams
    {
        private const int MAX_REGION = 10;
        private const int SENSITIVITY_OFFSET = 13;
        private const int MINOBJECTSIZE_OFFSET = 15;
        private const int BOSCH_REGION_SIZE_X_OFFSET = 17;
        private const int BOSCH_REGION_SIZE_Y_OFFSET = 18;
        private const int MOTION_MASK_OFFSET = 23;
        public ushort Sensitivity;
        public uint Coverage;
        public List<RectangleF> Rectangles;
        private byte[] Data;
        private int MaskSizeX;
        private int MaskSizeY;
        public ushort MinObjectSize { get; private set; }

        public ushort MaxRegionCount
        {
            get
            {
                return MAX_REGION;
            }
        }

        public string MaskSize 
        { 
            get { return string.Format("{0},{1}", MaskSizeX, MaskSizeY); }
        }

        public void Load(byte[] data, string modelId)
        {
            Data = data;
            // Reads two big-endian bytes at offset 13; NetworkToHostOrder swaps them on
            // little-endian hosts.
            Sensitivity = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, SENSITIVITY_OFFSET));
            MinObjectSize = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, MINOBJECTSIZE_OFFSET));
            MaskSizeX = data[BOSCH_REGION_SIZE_X_OFFSET];
            MaskSizeY = data[BOSCH_REGION_SIZE_Y_OFFSET];
            // Model ids "24", "2A" and "0D" get a two-cell bottom margin; every other id gets one
            // cell on each side.
            if (modelId == "24" || modelId == "2A" || modelId == "0D")
            {
                MaskMarginLeft = 1;
                MaskMarginRight = 1;
                MaskMarginTop = 1;
                MaskMarginBottom = 2;
            }             
            else
            {
                MaskMarginLeft = 1;
                MaskMarginRight = 1;
                MaskMarginTop = 1;
                MaskMarginBottom = 1;
            }
            // Example: a 22x18 grid with default margins gives totals of 24x20, which the percent
            // coordinates are scaled against.
            TotalMaskSizeX = MaskSizeX + MaskMarginLeft + MaskMarginRight;
            TotalMaskSizeY = MaskSizeY + MaskMarginTop + MaskMarginBottom;
        }

        public byte[] Payload(IAdaptorLogger logger)
        {
            // l marks the end of the mask; the bytes after it are copied unchanged from Data.
            int l = MOTION_MASK_OFFSET + MaskByteCount;
            // The output has the same length as the block passed to Load.
            byte[] ret = new byte[this.Data.Length];
            byte[] mask = GetMaskArray();            
            try
            {
                Array.Copy(this.Data, 0, ret, 0, MOTION_MASK_OFFSET);
                // The same byte swap converts host order back to big-endian for writing.
                Array.Copy(BitConverter.GetBytes(IPAddress.NetworkToHostOrder((short)Sensitivity)), 0, ret, SENSITIVITY_OFFSET, 2);
                Array.Copy(BitConverter.GetBytes(IPAddress.NetworkToHostOrder(ComputeMinObjectSize())), 0, ret, MINOBJECTSIZE_OFFSET, 2);
                Array.Copy(mask, 0, ret, MOTION_MASK_OFFSET, MaskByteCount);
                Array.Copy(this.Data, l, ret, l, this.Data.Length - l);
            }
            catch (System.Exception ex)
            {                
                logger.LogError("Bosch", () => "Got Exception " + ex);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Takes the largest rectangle area in grid cells and scales it by Coverage percent, with a
        /// minimum of 1. Example: totals 24x20 and a 50x50 percent rectangle give 12*10 = 120
        /// cells, and Coverage 25 gives 30. All rectangles count here, not just the first
        /// MAX_REGION.
        /// </summary>
        private short ComputeMinObjectSize()
        {
            uint sz = 0;
            int u;
            int v;
            foreach (RectangleF r in this.Rectangles)
            {
                u = (int)(r.Width * TotalMaskSizeX / 100.0);
                v = (int)(r.Height * TotalMaskSizeY / 100.0);
                sz = (uint)Math.Max(sz, v * u);
            }
            return (short)Math.Max(sz * this.Coverage / 100, 1);
        }

        private byte[] GetMaskArray()
        {
            // One bit per grid cell in row-major order, plus four extra bits.
            BitArray mask = new BitArray(MaskSizeX * MaskSizeY + 4);
            int c = 0;
            int l, r, t, b, row, col;
            foreach (RectangleF p in this.Rectangles)
            {
                // Percent coordinates are truncated to cells and the bounds are inclusive.
                // Example: Left 10 with TotalMaskSizeX 24 gives 2.4, which becomes cell 2.
                l = (int)(p.Left * TotalMaskSizeX / 100.0);
                r = (int)(p.Right * TotalMaskSizeX / 100.0);
                t = (int)(p.Top * TotalMaskSizeY / 100.0);
                b = (int)(p.Bottom * TotalMaskSizeY / 100.0);
                // Only the first MAX_REGION (10) rectangles are drawn; later ones are still
                // counted but leave the mask unchanged.
                if (c < MAX_REGION)
                {
                    for (row = t; row <= b; row++)
                    {
                        // Cells that fall in the margins are dropped, and the rest are shifted by
                        // the top and left margin to index the grid without margins.
                        if (row >= MaskMarginTop && row < MaskSizeY + MaskMarginTop)
                        {
                            for (col = l; col <= r; col++)
                            {
                                if (col >= MaskMarginLeft && col < MaskSizeX + MaskMarginLeft)
                                    mask[(row - MaskMarginTop) * MaskSizeX + (col - MaskMarginLeft)] = true;
                            }
                        }
                    }
                }
                c++;
            }
            // One byte per bit is allocated; only the first bytes are filled by CopyTo and only
            // MaskByteCount of them are later copied into the payload.
            byte[] ret = new byte[MaskSizeX * MaskSizeY + 4];
            // BitArray.CopyTo packs eight bits per byte with the first bit in the least
            // significant position.
            mask.CopyTo(ret, 0);
            ret = FormatBytes(ret);
            return ret;
        }

        /// <summary>
        /// Reverses the bit order inside each byte so the first grid cell becomes the most
        /// significant bit. Example: 0x01 becomes 0x80, and 0x03 becomes 0xC0.
        /// </summary>
        private static byte[] FormatBytes(byte[] bytes)
        {
            byte[] ret = new byte[bytes.Length];
            bytes.CopyTo(ret, 0);
            for (int i = 0; i < ret.Length; i++)
            {
                byte vailue = 0;
                byte x = ret[i];
                for (int y = 0; y < 8; y++)
                {
                    bool yFlag = ((x & (1 << y)) != 0);
                    if (yFlag)
                    {
                        vailue = (byte)(vailue | (1 << (7 - y)));
                    }
                }
                ret[i] = vailue;
            }
            return ret;
        }

        private int MaskByteCount
        {
            get
            {
                // Integer division. Example: 22*18+4 = 400 bits gives 50 bytes; any bits beyond a
                // multiple of eight are not written to the payload.
                return (MaskSizeX * MaskSizeY + 4) / 8;
            }
        }      
        /// <summary>
        /// Defaults only; Load overwrites the margins and totals.
        /// </summary>
        int MaskMarginLeft = 1;
        int MaskMarginRight = 1;
        int MaskMarginTop = 1;
        int MaskMarginBottom = 1;
        int TotalMaskSizeX = 1;
        int TotalMaskSizeY = 1;
    }
}
