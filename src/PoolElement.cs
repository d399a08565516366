/*
 * Element describes one pool's inspector setup: source transform, element count, whether to
 * disable objects after creation, and the script to use. PoolElement records one pooled instance's
 * transform, script and busy flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Element
{
    [Header("Оригинальный трансформ")]
    public Transform _transform;
    [Header("Количество элементов в пуле")]
    public int _countElements;
    [Header("Отключать объекты после создания")]
    public bool _disabledAfterCreate;
    [Header("Скрипт который будет использоваться в элементе")]
    public MonoBehaviour _monoBehaviour;
}

public class PoolElement : ScriptableObject
{
    public bool IsBusy { get; set; }
    public Transform _transform { get; set; }
    public MonoBehaviour _script { get; set; }
}
