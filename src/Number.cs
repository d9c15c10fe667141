using System;
using System.Globalization;
using System.Numerics;

/// <summary>
/// The game's big number: coins, exp, hp, damage and prices that grow past int and long. It is
/// kept as digit text in the GDE n_* fields (ConvertNumberToString) and read back with
/// Number(string). It keeps six digits after the point: results of * and / keep their fraction,
/// cut toward zero past the sixth digit; a float factor counts as the decimal it is written as
/// (0.7f is 0.7), so 3 * 0.7f is 2.1.
/// </summary>
public class Number
{
	public static readonly Number Zero = new Number(0);

	// Units shown after a shortened value: 1.5K is 1500, then M, B, T and aa, ab, ... onwards.
	private static readonly string[] units = { "", "K", "M", "B", "T" };

	// The value is held in millionths: 1.5 is 1500000.
	private const int places = 6;

	private static readonly BigInteger one = BigInteger.Pow(10, places);

	private readonly BigInteger value;

	private Number(BigInteger value)
	{
		this.value = value;
	}

	/// <summary>
	/// Digit text, with a sign and a point if any ("12.5"). Digits past the sixth after the point are
	/// cut off; empty or unreadable text is 0, as getInteger reads it.
	/// </summary>
	public Number(string s)
	{
		string text = (s ?? string.Empty).Trim();
		string fraction = string.Empty;
		int point = text.IndexOf('.');
		if (point >= 0)
		{
			fraction = text.Substring(point + 1);
			text = text.Substring(0, point);
		}
		fraction = fraction.PadRight(places, '0');
		BigInteger parsed;
		value = BigInteger.TryParse(text + fraction, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out parsed) ? parsed / BigInteger.Pow(10, fraction.Length - places) : BigInteger.Zero;
	}

	public Number(int i)
	{
		value = i * one;
	}

	public static implicit operator Number(int i)
	{
		return new Number(i);
	}

	/// <summary>
	/// Cuts toward zero; throws when the value is beyond int.
	/// </summary>
	public static explicit operator int(Number n)
	{
		return (int)(n.value / one);
	}

	public static Number operator +(Number a, Number b)
	{
		return new Number(a.value + b.value);
	}

	public static Number operator -(Number a, Number b)
	{
		return new Number(a.value - b.value);
	}

	public static Number operator *(Number a, int b)
	{
		return new Number(a.value * b);
	}

	public static Number operator /(Number a, int b)
	{
		return new Number(a.value / b);
	}

	public static Number operator *(Number a, float b)
	{
		decimal f = (decimal)b;
		BigInteger scale;
		BigInteger digits = Digits(f, out scale);
		return new Number(a.value * digits / scale);
	}

	public static Number operator /(Number a, float b)
	{
		decimal f = (decimal)b;
		BigInteger scale;
		BigInteger digits = Digits(f, out scale);
		return new Number(a.value * scale / digits);
	}

	// A decimal as whole digits over a power of ten: 0.75 is 75 / 100.
	private static BigInteger Digits(decimal f, out BigInteger scale)
	{
		int[] bits = decimal.GetBits(f);
		int exponent = (bits[3] >> 16) & 0xFF;
		BigInteger digits = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
		scale = BigInteger.Pow(10, exponent);
		return f < 0 ? -digits : digits;
	}

	public static bool operator <(Number a, Number b)
	{
		return a.value < b.value;
	}

	public static bool operator >(Number a, Number b)
	{
		return a.value > b.value;
	}

	public static bool operator <=(Number a, Number b)
	{
		return a.value <= b.value;
	}

	public static bool operator >=(Number a, Number b)
	{
		return a.value >= b.value;
	}

	public static bool operator ==(Number a, Number b)
	{
		if ((object)a == null || (object)b == null)
		{
			return (object)a == (object)b;
		}
		return a.value == b.value;
	}

	public static bool operator !=(Number a, Number b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		Number other = obj as Number;
		return (object)other != null && other.value == value;
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	/// <summary>
	/// a over b as a float, for progress bars: 30 of 120 gives 0.25.
	/// </summary>
	public static float ModTwoNumber(Number a, Number b)
	{
		return (float)((double)a.value / (double)b.value);
	}

	/// <summary>
	/// n as an int, cut toward zero; throws when n is beyond int.
	/// </summary>
	public int ConvertNumberToInt(Number n)
	{
		return (int)n;
	}

	/// <summary>
	/// n as the plain digit text the save keeps, which Number(string) reads back: 1500 is "1500",
	/// 37.5 is "37.5".
	/// </summary>
	public string ConvertNumberToString(Number n)
	{
		BigInteger abs = BigInteger.Abs(n.value);
		string fraction = (abs % one).ToString(CultureInfo.InvariantCulture).PadLeft(places, '0').TrimEnd('0');
		return (n.value.Sign < 0 ? "-" : string.Empty) + (abs / one).ToString(CultureInfo.InvariantCulture) + (fraction.Length > 0 ? "." + fraction : string.Empty);
	}

	/// <summary>
	/// The text the game shows: below 1000 in full with its fraction (0.75, 37.5), then shortened
	/// to three digits, cut and not rounded so it never shows more than there is: 1500 is "1.5K",
	/// 123456 is "123K", 8000000 is "8M", 1000000000000000 is "1aa".
	/// </summary>
	public override string ToString()
	{
		BigInteger abs = BigInteger.Abs(value) / one;
		string sign = value.Sign < 0 ? "-" : string.Empty;
		string digits = abs.ToString(CultureInfo.InvariantCulture);
		if (digits.Length <= 3)
		{
			return ConvertNumberToString(this);
		}
		int unit = (digits.Length - 1) / 3;
		int whole = digits.Length - unit * 3;
		string shown = digits.Substring(0, whole);
		string fraction = digits.Substring(whole, 3 - whole).TrimEnd('0');
		if (fraction.Length > 0)
		{
			shown += "." + fraction;
		}
		return sign + shown + UnitName(unit);
	}

	private static string UnitName(int unit)
	{
		if (unit < units.Length)
		{
			return units[unit];
		}
		int n = unit - units.Length;
		return string.Empty + (char)('a' + n / 26 % 26) + (char)('a' + n % 26);
	}
}
