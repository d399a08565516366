/*
 * Holds the inspector-set color palettes that other classes index by number: Floor reads the floor
 * and background colors, and CutParticles reads the hero colors. The comments ask for as many
 * white-hero colors as background colors.
 */
using UnityEngine;
using HeavyDutyInspector;

public class ColorManager : MonoSingleton<ColorManager>
{
    [ReorderableArray(true)]
    [Comment("Цвет флоров", CommentType.Info,0)]
    public Color[] _floorColors;
    [ReorderableArray(true)]
    [Comment("Цвет збекграунда", CommentType.Info,0)]
    public Color[] _backgroundColors;
    [Comment("Мерцание", CommentType.Info,0)]
    public Color[] _flicker;
    [Comment("Условный цвет героя и его партиклов", CommentType.Info,0)]
    public Color[] _heroColor;
    [Comment("Цвет мерцания белого героя\n(количество цветов равно колчеству цветов бэкграунда)", CommentType.Info, 0)]
    [ReorderableArray(true)]
    public Color[] _whiteHeroColor;
}
