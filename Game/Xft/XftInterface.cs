/*
 * Enums and one struct for particle-effect settings: affector kinds, emitter shapes, force and
 * bomb falloff, anchor points, gradient wrapping, and a sprite-sheet frame rectangle.
 */
using UnityEngine;

namespace Xft
{
    /// <summary>
    /// Only None has an explicit value; Linear and Exponential follow as 1 and 2.
    /// </summary>
    public enum BOMBDECAYTYPE
    {
        None = 0,
        Linear,
        Exponential
    }

    /// <summary>
    /// Values run in declaration order from zero, so adding or moving a member changes the integer
    /// of every member after it.
    /// </summary>
    public enum AFFECTORTYPE
    {
        RotateAffector = 0,
        UVAffector,
        UVRotAffector,
        ScaleAffector,
        ColorAffector,
        GravityAffector,
        BombAffector,
        AirFieldAffector,
        JetAffector,
        VortexAffector,
        TurbulenceAffector
    }

    public enum GAFTTYPE
    {
        Planar,
        Spherical,
    }

    /// <summary>
    /// 粒子效果播放方式
    /// </summary>
    public enum MAGTYPE
    {
        /// <summary>
        /// 基本模式
        /// </summary>
        Fixed,
        /// <summary>
        /// 贝塞尔曲线模式
        /// </summary>
        Curve
    }

    /// <summary>
    /// All nine anchors have explicit values 0 to 8, so moving a member does not change its
    /// integer.
    /// </summary>
    public enum ORIPOINT
    {
        CENTER = 0,
        LEFT_UP = 1,
        LEFT_BOTTOM = 2,
        RIGHT_BOTTOM = 3,
        RIGHT_UP = 4,
        BOTTOM_CENTER = 5,
        TOP_CENTER = 6,
        LEFT_CENTER = 7,
        RIGHT_CENTER = 8,
    }

    public enum BOMBTYPE
    {
        Planar,
        Spherical,
        Cylindrical,
    }

    public enum COLLITION_TYPE
    {
        Sphere = 0,
        CollisionLayer
    }

    public enum DIRECTION_TYPE
    {
        Planar = 0,
        Cone,
        Sphere,
        Cylindrical
    }

    /// <summary>
    /// POINT is 0 and the rest count up in order, with Mesh as 5.
    /// </summary>
    public enum EMITTYPE
    {
        POINT = 0,
        BOX,
        SPHERE,
        CIRCLE,
        LINE,
        Mesh
    }

    /// <summary>
    /// Names how a color gradient behaves past its end: CLAMP, LOOP or REVERSE.
    /// </summary>
    public enum COLOR_GRADUAL_TYPE
    {
        CLAMP = 0,
        LOOP,
        REVERSE
    }
    /// <summary>
    /// Each field is a ushort, so every coordinate and size must lie in 0 to 65535.
    /// </summary>
    public struct EanFrame
    {
        public ushort X;
        public ushort Y;
        public ushort Width;
        public ushort Height;
    }
}
