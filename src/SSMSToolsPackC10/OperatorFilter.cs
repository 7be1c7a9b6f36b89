/*
 * Defines two event-argument payloads, both deriving from System.EventArgs, whose values are fixed
 * at construction. Each field is written only through a private setter called from a constructor,
 * so holders of an instance can read values through the internal getters but cannot change them
 * later.
 */
using System;

namespace SSMSToolsPackC10
{
    internal sealed class OperatorFilter : System.EventArgs
    {
        private string label;

        private int index;

        /// <summary>
        /// Arguments are stored as given, with no check, so a null label or negative index passes
        /// through unchanged.
        /// </summary>
        internal OperatorFilter(string label, int index)
        {
            this.SetLabel(label);
            this.SetIndex(index);
        }

        internal string GetLabel()
        {
            return label;
        }

        private void SetLabel(string value)
        {
            label = value;
        }

        internal int GetIndex()
        {
            return index;
        }

        private void SetIndex(int value)
        {
            index = value;
        }
    }

    internal sealed class NodeIdentity : System.EventArgs
    {
        private long timestamp;

        private int level;

        private bool isActive;

        /// <summary>
        /// Chains to the three-argument constructor; isActive becomes true only when
        /// IntConstants.fl(0) returns a nonzero value.
        /// </summary>
        internal NodeIdentity(long timestamp, int level)
            : this(timestamp, level, IntConstants.fl(0) != 0)
        {
        }

        /// <summary>
        /// Timestamp and level are kept without range or sign checks.
        /// </summary>
        internal NodeIdentity(long timestamp, int level, bool isActive)
        {
            this.SetTimestamp(timestamp);
            this.SetLevel(level);
            this.SetIsActive(isActive);
        }

        internal long GetTimestamp()
        {
            return timestamp;
        }

        private void SetTimestamp(long value)
        {
            timestamp = value;
        }

        internal int GetLevel()
        {
            return level;
        }

        private void SetLevel(int value)
        {
            level = value;
        }

        internal bool GetIsActive()
        {
            return isActive;
        }

        private void SetIsActive(bool value)
        {
            isActive = value;
        }
    }
}
