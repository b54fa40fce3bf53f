/*
 * Event data holding one preview render status, set by the constructor in a public field that
 * stays writable afterwards.
 */
using System;
using WELTAREL.PreviewAreaControlLib.Model;

namespace WELTAREL.PreviewAreaControlLib
{
    public class RenderStatusEventArgs : EventArgs
    {
        public EPreviewRenderStatus Status;

        public RenderStatusEventArgs(EPreviewRenderStatus status)
        {
            this.Status = status;
        }
    }
}
