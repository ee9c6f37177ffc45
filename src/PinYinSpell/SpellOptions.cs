/*
 * Declares combinable bit-flag options, where Default, being zero, means that no option is set.
 */
using System;

namespace PinYinSpell
{
    // 声明一个[Flags] 属性的枚举
    [Flags]
    public enum SpellOptions
    {
        Default = 0x0,                      // 默认拼音转换
        /// <summary>
        /// Each option owns a distinct bit, and the values begin at 0x2.
        /// </summary>
        TranslateUnknowWordToInterrogation = 0x2,   // 将无法标记转成?
        EnableUnicodeLetter = 0x4,              // 保留原来的Unicode字母，默认情况下Unicode转换
        AddSpace = 0x8,                     // 在中英文之间，添加空格分隔
    }
}
