/*
 * Attribute tagging a target with a VideoRendererType, exposed through its public m_renderType
 * field.
 */
namespace Syravex.MediaPlayer
{
    using System;

    internal class VideoRendererAttribute : Attribute
    {
        public VideoRendererType m_renderType;

        public VideoRendererAttribute(VideoRendererType type)
        {
            this.m_renderType = type;
        }
    }
}
