/*
 * Keeps one equirectangular source per session channel, adding or disposing sources whenever the
 * channel count changes.
 */
using System;
using System.Collections.Generic;
using TorlaNor.Core;

namespace TorlaNor
{
    public class EquirectangularView
    {
        private readonly IEquirectangularSourceFactory sourceFactory_;
        private readonly IEquirectangularViewBehaviour behaviour_;
        private readonly IVirtualSession virtualSession_;
        /// <summary>
        /// Sources are pushed in channel order, so the top of the stack is always the highest
        /// channel index.
        /// </summary>
        private readonly Stack<IDisposable> sources_ = new Stack<IDisposable>();

        public EquirectangularView(
            IVirtualSession virtualSession, 
            IEquirectangularViewBehaviour behaviour,
            IEquirectangularSourceFactory sourceFactory = null)
        {
            virtualSession_ = virtualSession;
            behaviour_ = behaviour;
            this.sourceFactory_ = sourceFactory ?? new EquirectangularSourceFactory();
            virtualSession_.ChannelCountChanged += OnChannelCountChanged;
        }

        private void OnChannelCountChanged()
        {
            // Growing from 2 to 4 channels creates sources for channels 2 and 3; shrinking from 4
            // to 1 disposes those for 3, 2 and 1. The constructor does not call this, so sources
            // appear at the first count change.
            while (sources_.Count < virtualSession_.ChannelCount)
            {
                sources_.Push(sourceFactory_.Create(behaviour_.CreateNewEquirectangularSource(), 
                    virtualSession_.GetChannel(sources_.Count)));
            }

            while (sources_.Count > virtualSession_.ChannelCount)
            {
                sources_.Pop().Dispose();
            }
        }
    }
}
