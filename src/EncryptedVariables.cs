using System;
using UnityEngine;

public class EncryptedVariables
{
    #region SafeFloat

    /// <summary>
    /// The real number is stored shifted by a random offset, and GetValue removes the offset. A
    /// default-initialised struct has offset 0 and value 0, so it reads as 0.
    /// </summary>
    public struct SafeFloat//Хранение и работа с числами с плавающей точкой
    {
        //Числа зашифровываются через смещение
        private float offset;//Смещение
        private float value;

        /// <summary>
        /// The integer Range call gives an offset from -1000 to 999. Large values can lose float
        /// precision when the offset is added.
        /// </summary>
        public SafeFloat(float value = 0.0f)//Конструктор
        {
            //Генерируем случайное смещение
            offset = UnityEngine.Random.Range(-1000, 1000);
            this.value = value + offset;
        }

        public float GetValue()//Получить значение переменной
        {
            return value - offset;
        }

        /// <summary>
        /// After Dispose, GetValue returns 0.
        /// </summary>
        public void Dispose()
        {
            offset = 0;
            value = 0;
        }

        public override string ToString()//Метод для удобного вывода
        {
            return GetValue().ToString();
        }



        #region Math operations

        //Перегружаем математические операции
        public static SafeFloat operator +(SafeFloat f1, SafeFloat f2)
        {
            // Each result gets a fresh offset.
            return new SafeFloat(f1.GetValue() + f2.GetValue());
        }


        #endregion
    }

    #endregion

    #region SafeInt

    public struct SafeInt//Хранение и работа с целыми числами, которые мы  не хотим менять внутриигровыми способами (монетки, скины, рекорды)
    {
        //Числа зашифровываются через смещение
        private int offset;//Смещение
        private int value;

        public SafeInt(int value = 0)//Конструктор
        {
            System.Random offsetSelector = new System.Random();//Для генерации смещения
            // The offset ranges from -1000 to 999.
            offset = offsetSelector.Next(-1000, 1000);//Генерируем случайное смещение
            // If the sum overflows in an unchecked context it wraps, and the subtraction in
            // GetValue wraps back to the original number.
            this.value = value + offset;
        }

        public int GetValue()//Получить значение переменной
        {
            return value - offset;
        }

        public void Dispose()
        {
            offset = 0;
            value = 0;
        }

        public override string ToString()//Метод для удобного вывода
        {
            return GetValue().ToString();
        }



        #region Math operations

        //Перегружаем математические операции
        public static SafeInt operator +(SafeInt i1, SafeInt i2)
        {
            return new SafeInt(i1.GetValue() + i2.GetValue());
        }

        public static SafeInt operator -(SafeInt i1, SafeInt i2)
        {
            return new SafeInt(i1.GetValue() - i2.GetValue());
        }

        #endregion
    }

    #endregion
}
