/*
 * Static helpers that turn numbers into display strings: a level-based growth value, a
 * minutes:seconds clock, an amount shortened with a letter unit code, the unit code alone, and a
 * comma-grouped figure. The only shared state is the unit-code table. Index i in that table marks
 * an amount divided i+1 times by the step, which is 1000 by default, so "a" marks thousands.
 */
using System.Collections.Generic;
using UnityEngine;

public class Formula
{

    /// <summary>
    /// GetStringMoney and GetStringMoneyCodes clamp any index past the end of this table to its
    /// last entry.
    /// </summary>
    private static string[] m_strMoneyCodes = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "L", "M", "N" };

    //公式(等级，基础值，*的值，+的值)
    public static long Calculate(int _level, float _defaultVal, float _addVal1, float _addVal2)
    {
        double dResult = 0;

        // Level 0 returns the base unchanged. Any other level applies value*mul+add once per
        // level, and at least once. Example: level 2, base 10, mul 2, add 1 gives 21 in the loop
        // and 43 after it. The steps run in float, and the cast truncates toward zero.
        int iPow = _level;
        if (_level == 0)
        {
            dResult = _defaultVal;
        }
        else
        {
            for (; iPow > 1; iPow--)
            {
                _defaultVal = _defaultVal * _addVal1 + _addVal2;
            }
            dResult = _defaultVal * _addVal1 + _addVal2;
        }

        return (long)dResult;
    }

    /// <summary>
    /// 获取字符串 时间
    /// </summary>
    public static string GetStringTime(float _time)
    {
        string strTime = string.Empty;
        int iTime = (int)_time;

        // Whole seconds are padded to two digits: 5.7 gives "0:05", 45 gives "0:45", and 125 gives
        // "2:05".
        if (_time < 10)
        {
            strTime = "0:0" + iTime;
        }
        else if (_time < 60)
        {
            strTime = "0:" + iTime;
        }
        else
        {
            int iMinute = (int)(_time / 60);
            int iSecond = (int)(_time % 60);
            string strSecond = iSecond.ToString();
            if (iSecond < 10)
            {
                strSecond = "0" + iSecond;
            }
            strTime = iMinute + ":" + strSecond;
        }

        return strTime;
    }

    /// <summary>
    /// 获取转换单位后的lwk
    /// </summary>
    public static string GetStringMoney(long _money, double _digit = 1000)
    {
        double combatValue1 = _money;
        double combatValue2 = _money;
        double divisor = _digit;

        int iMoneyCodeCount = -1;
        // Each pass divides the shown value once and raises the threshold by one step. With
        // 1,500,000 the first pass gives 1500 and index 0, and the second gives 1.5 and index 1,
        // so the result is "1.5b".
        while (combatValue1 >= divisor)
        {
            combatValue2 = combatValue2 / _digit;
            divisor = divisor * _digit;
            iMoneyCodeCount++;
        }

        string str = string.Empty;
        if (combatValue1 >= _digit)
        {
            if (iMoneyCodeCount >= m_strMoneyCodes.Length)
            {
                str = combatValue2.ToString("f1") + m_strMoneyCodes[m_strMoneyCodes.Length - 1];
            }
            else
            {
                str = combatValue2.ToString("f1") + m_strMoneyCodes[iMoneyCodeCount];
            }
        }
        else
        {
            // Amounts below one step are shown whole, with no unit code.
            str = combatValue1.ToString();
        }

        return str;
    }

    /// <summary>
    /// 获取转换单位后的千分号
    /// </summary>
    public static string GetStringMoneyCodes(long _money, double _digit = 1000)
    {
        double combatValue2 = _money;
        double divisor = _digit;

        int iMoneyCodeCount = -1;
        while (_money >= divisor)
        {
            combatValue2 = combatValue2 / _digit;
            divisor = divisor * _digit;
            iMoneyCodeCount++;
        }

        string str = string.Empty;
        // Below one step the result is the empty string.
        if (_money >= _digit)
        {
            if (iMoneyCodeCount >= m_strMoneyCodes.Length)
            {
                str = m_strMoneyCodes[m_strMoneyCodes.Length - 1];
            }
            else
            {
                str = m_strMoneyCodes[iMoneyCodeCount];
            }
        }

        return str;
    }

    /// <summary>
    /// 将1000000变成 1000,000
    /// </summary>
    public static string AddCommaMoney(long _money)
    {
        if (_money < 1000)
        {
            return _money.ToString();
        }

        float fMoney = _money;
        while (true)
        {
            fMoney /= 1000;            
            // This divides until the value is at most 1000. It always divides at least once, so
            // 1,234,567 becomes 1.234567, read with the unit code that SceneUI adds ("1,234b").
            if (fMoney <= 1000)
            {
                break;
            }
        }

        // The decimal point becomes the comma, and the fraction is then cut (not rounded) or
        // zero-padded to three digits. So 1.234567 gives "1,234" and 1.5 gives "1,500". For
        // 1,000,000 the loop ends at exactly 1000, which has no point, so the result is
        // "1000,000".
        string str = fMoney.ToString();
        str = str.Replace('.', ',');
        string[] strArray = str.Split(',');
        if (strArray.Length >= 2)
        {
            if (strArray[1].Length > 3)
            {
                str = str.Remove(strArray[0].Length + 4);
            }
            else
            {
                float count = 3 - strArray[1].Length;
                for (int i = 0; i < count; i++)
                {
                    str += "0";
                }
            }
        }
        else
        {
            str += ",";
            for (int i = 0; i < 3; i++)
            {
                str += "0";
            }
        }
        
        return str;
    }
}
