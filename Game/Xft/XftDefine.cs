/*
 * Declares two enumerations in the Xft namespace, each using default zero-based values.
 */
using UnityEngine;

namespace Xft
{
    public enum RSTYPE
    {
        /// <summary>
        /// As value zero, NONE is the default for any unassigned RSTYPE field.
        /// </summary>
        NONE,
        SIMPLE,
        CURVE,
    }
    /// <summary>
    /// 顶点扩展拉伸类型
    /// </summary>
    public enum STYPE
    {
        BILLBOARD,
        BILLBOARD_SELF,
        XZ,
    }
}
