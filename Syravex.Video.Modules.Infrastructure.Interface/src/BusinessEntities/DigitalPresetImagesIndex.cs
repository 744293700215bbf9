/*
 * Stores four image-list indexes for digital presets: an empty slot, a preset, a preset group and
 * a group in error. The constructor takes them in that order, which differs from the order of the
 * fields.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public struct DigitalPresetImagesIndex
    {
        int m_DigitalPresetGroupIndex;
        int m_DigitalPresetGroupErrorIndex ;
        int m_DigitalPresetIndex;        
        int m_EmptyIndex;
        public DigitalPresetImagesIndex(int emptyIdx, int DigitalPresetIdx, int DigitalPresetGroupIdx, int DigitalPresetGroupErrorIdx)
        {
            m_EmptyIndex = emptyIdx;
            m_DigitalPresetIndex = DigitalPresetIdx;
            m_DigitalPresetGroupIndex = DigitalPresetGroupIdx;
            m_DigitalPresetGroupErrorIndex = DigitalPresetGroupErrorIdx;
        }

        /// <summary>
        /// Each call returns a new value with all four indexes at -1, meaning no image. The default
        /// value of this struct holds zeros instead, so callers must use Empty when they mean
        /// "none".
        /// </summary>
        public static DigitalPresetImagesIndex Empty
        {
            get { return new DigitalPresetImagesIndex(-1, -1, -1, -1); }
        }

        public int EmptyIndex
        {
            get { return m_EmptyIndex; }
            set { m_EmptyIndex = value; }
        }

        public int DigitalPresetIndex
        {
            get { return m_DigitalPresetIndex; }
            set { m_DigitalPresetIndex = value; }
        }

        public int DigitalPresetGroupIndex
        {
            get { return m_DigitalPresetGroupIndex; }
            set { m_DigitalPresetGroupIndex = value; }
        }

        public int DigitalPresetGroupErrorIndex
        {
            get { return m_DigitalPresetGroupErrorIndex; }
            set { m_DigitalPresetGroupErrorIndex = value; }
        }

    }
}
