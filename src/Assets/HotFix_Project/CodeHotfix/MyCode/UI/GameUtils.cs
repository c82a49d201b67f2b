/*
 * Shared game helpers, chiefly big money amounts kept as lists of three-digit parts. Converters go
 * between long, digit strings and these lists, and a short display form adds unit suffixes. Add,
 * subtract, scale and compare work directly on the lists. Their results pass through TrimList so
 * no list keeps high zero parts, which the count-first Compare relies on. The rest places UI over
 * scene objects, tests screen visibility, greys buttons, delays calls, hands out racer names
 * without repeats and shuffles lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotFix_Project;

public class GameUtils
{
    //大数金钱：List<int>，每位存3位数(0-999)，下标0为最低位，最后一位为最高位；负数时每位都取负
    private const int PART = 1000;
    /// <summary>
    /// Suffixes by index of the top part: index 1 is thousands, 2 millions, and so on.
    /// </summary>
    private static string[] units = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Splits from the low end; the do-while turns 0 into [0] and 1234567 into [567, 234, 1].
    /// </summary>
    public static List<int> NumToList(long num)
    {
        List<int> list = new List<int>();
        do
        {
            list.Add((int)(num % PART));
            num /= PART;
        } while (num != 0);
        return list;
    }

    /// <summary>
    /// Rebuilds from the top part down: [567, 234, 1] gives 1, then 1234, then 1234567.
    /// </summary>
    public static long ListToNum(List<int> list)
    {
        long num = 0;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            num = num * PART + list[i];
        }
        return num;
    }

    /// <summary>
    /// Cuts three digits at a time from the right end, so "1234567" gives [567, 234, 1]; an empty
    /// string yields an empty list, and a non-digit group makes int.Parse throw.
    /// </summary>
    public static List<int> StrToList(string str)
    {
        str = str.Trim();
        List<int> list = new List<int>();
        for (int end = str.Length; end > 0; end -= 3)
        {
            int start = Math.Max(0, end - 3);
            list.Add(int.Parse(str.Substring(start, end - start)));
        }
        return TrimList(list);
    }

    //短显示：1000以下原样，以上取最高位加两位小数和单位，如 12.34K
    public static string ListToStr(List<int> list)
    {
        int top = list.Count - 1;
        // A negative amount has every part negative, so the top part's sign decides; it is shown
        // as the positive form with a leading minus.
        if (list[top] < 0)
        {
            return "-" + ListToStr(Negate(list));
        }
        if (top == 0)
        {
            return list[0].ToString();
        }
        // Example: [567, 234, 1] has top 2 and gives "1" + "." + "23" + "M" = "1.23M"; the lower
        // part is cut, not rounded.
        return list[top] + "." + (list[top - 1] / 10).ToString("00") + Unit(top);
    }

    public static string StrToStr(string str)
    {
        return ListToStr(StrToList(str));
    }

    public static string NumToStr(long num)
    {
        return ListToStr(NumToList(num));
    }

    //K M B T 之后为 aa ab ... az ba ...
    private static string Unit(int index)
    {
        if (index < units.Length)
        {
            return units[index];
        }
        // Past the five fixed suffixes, two letters count up from "aa": index 5 gives "aa", 6
        // "ab", 30 "az", 31 "ba".
        int n = index - units.Length;
        return ((char)('a' + n / 26)).ToString() + (char)('a' + n % 26);
    }

    public static List<int> Add(List<int> a, List<int> b)
    {
        List<int> result = new List<int>();
        int carry = 0;
        // Runs while either list has parts or a carry is left: [999] + [1] gives sum 1000, part 0
        // with carry 1, then part 1, so [0, 1].
        for (int i = 0; i < a.Count || i < b.Count || carry > 0; i++)
        {
            int sum = carry + (i < a.Count ? a[i] : 0) + (i < b.Count ? b[i] : 0);
            carry = sum / PART;
            result.Add(sum % PART);
        }
        return TrimList(result);
    }

    //a比b小时结果为负数(每位取负，最高位<0)
    public static List<int> Sub(List<int> a, List<int> b)
    {
        // When a is smaller, b - a is taken and every part negated.
        if (!Compare(a, b))
        {
            return Negate(Sub(b, a));
        }
        List<int> result = new List<int>();
        int borrow = 0;
        // Here a >= b, so a has at least as many parts as b. Example: [0, 1] - [1] gives -1,
        // borrow 1, part 999, then 1 - 1 = 0, trimmed to [999].
        for (int i = 0; i < a.Count; i++)
        {
            int v = a[i] - borrow - (i < b.Count ? b[i] : 0);
            borrow = v < 0 ? 1 : 0;
            result.Add(v + borrow * PART);
        }
        return TrimList(result);
    }

    //按比例乘，结果向下取整
    public static List<int> Mult(List<int> a, float p)
    {
        // Works from the top part down, pushing each part's fractional rest one place lower as
        // rest * 1000; the rest left below the lowest part is dropped, which floors the result.
        decimal m = (decimal)p;
        decimal[] parts = new decimal[a.Count];
        decimal rest = 0;
        for (int i = a.Count - 1; i >= 0; i--)
        {
            decimal v = a[i] * m + rest * PART;
            parts[i] = Math.Floor(v);
            rest = v - parts[i];
        }
        List<int> result = new List<int>();
        decimal carry = 0;
        // This pass carries parts of 1000 or more upward. Example: 1500 as [500, 1] times 1.5: the
        // top gives 1.5, floor 1, rest 0.5; the low part gives 750 + 500 = 1250; carrying makes
        // [250, 2], that is 2250.
        for (int i = 0; i < parts.Length || carry > 0; i++)
        {
            decimal v = carry + (i < parts.Length ? parts[i] : 0);
            result.Add((int)(v % PART));
            carry = Math.Floor(v / PART);
        }
        return TrimList(result);
    }

    //a >= b
    public static bool Compare(List<int> a, List<int> b)
    {
        // Decides by part count first, so both lists must be trimmed; equal lists count as a >= b.
        if (a.Count != b.Count)
        {
            return a.Count > b.Count;
        }
        for (int i = a.Count - 1; i >= 0; i--)
        {
            if (a[i] != b[i])
            {
                return a[i] > b[i];
            }
        }
        return true;
    }

    public static bool Compare(List<int> a, long b)
    {
        return Compare(a, NumToList(b));
    }

    /// <summary>
    /// Returns a new list and leaves the input list unchanged.
    /// </summary>
    private static List<int> Negate(List<int> list)
    {
        List<int> result = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            result.Add(-list[i]);
        }
        return result;
    }

    //去掉高位的0
    private static List<int> TrimList(List<int> list)
    {
        // Changes the list in place and keeps at least one part, so zero stays as [0].
        while (list.Count > 1 && list[list.Count - 1] == 0)
        {
            list.RemoveAt(list.Count - 1);
        }
        return list;
    }

    public static void DelayCall(Action call, float time = 0)
    {
        ILRuntimeWrapper.Instance.DoCoroutine(IE_DelayCall(call, time));
    }

    private static IEnumerator IE_DelayCall(Action call, float time)
    {
        yield return new WaitForSeconds(time);
        call();
    }

    //把UI放到场景物体在屏幕上的位置
    public static void SetUIItemPosition(Transform target, Transform uiItem)
    {
        // The world point goes to screen pixels through the main camera. It is then mapped into
        // the local space of uiItem's parent, which must carry a RectTransform, through the
        // canvas's world camera.
        Vector2 screenPos = Camera.main.WorldToScreenPoint(target.position);
        Vector2 localPos;
        Camera uiCamera = UIMgr.Instance.canvas.GetComponent<Canvas>().worldCamera;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(uiItem.parent.GetComponent<RectTransform>(), screenPos, uiCamera, out localPos);
        uiItem.localPosition = localPos;
    }

    public static bool IsInScreen(Vector3 pos)
    {
        // z > 0 means in front of the camera; x and y must lie within the screen, edges included.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
        return screenPos.z > 0 && screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height;
    }

    public static void SetButtonEnable(Button btn, bool isEnable, bool isGray = true)
    {
        // Turning off the Button component stops its clicks; when isGray, the object must also
        // carry an Image, tinted gray or reset to white.
        btn.enabled = isEnable;
        if (isGray)
        {
            btn.GetComponent<Image>().color = isEnable ? Color.white : Color.gray;
        }
    }

    public static void SetTextLeft(Text text)
    {
        text.alignment = TextAnchor.MiddleLeft;
    }

    public static void SetTextUpperLeft(Text text)
    {
        text.alignment = TextAnchor.UpperLeft;
    }

    private static string[] teamerNames =
    {
        "Max", "Leo", "Jack", "Ryan", "Kevin", "Tony", "Eric", "Oscar", "Victor", "Sam",
        "Nick", "Adam", "Ben", "Chris", "Dylan", "Ethan", "Felix", "Gary", "Henry", "Ivan",
        "Jason", "Kyle", "Luke", "Mike", "Nathan", "Owen", "Peter", "Quinn", "Roy", "Steve",
        "Tom", "Vince", "Will", "Zack", "Alex", "Bruce", "Carl", "Dean", "Frank", "Hugo"
    };
    /// <summary>
    /// Names handed out since the last reset, shared by all callers.
    /// </summary>
    private static List<string> usedNames = new List<string>();

    //不重复的随机车手名，名字用完后重新开始
    public static string TeamerName()
    {
        // Once all 40 names are used the list restarts, so the draw loop below always has a free
        // name to find.
        if (usedNames.Count >= teamerNames.Length)
        {
            usedNames.Clear();
        }
        string name;
        do
        {
            // Redraws until an unused name comes up; Random.Range with ints excludes the upper
            // bound.
            name = teamerNames[UnityEngine.Random.Range(0, teamerNames.Length)];
        } while (usedNames.Contains(name));
        usedNames.Add(name);
        return name;
    }

    public static void ClearUsedName()
    {
        usedNames.Clear();
    }

    //打乱顺序，返回新列表
    public static List<T> ListRandom<T>(List<T> list)
    {
        // Fisher-Yates on a copy: each position i swaps with a random index from 0 to i, and the
        // passed list stays as it was.
        List<T> result = new List<T>(list);
        for (int i = result.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T temp = result[i];
            result[i] = result[j];
            result[j] = temp;
        }
        return result;
    }
}
