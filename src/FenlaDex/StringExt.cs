namespace FenlaDex
{
	public static class StringExt
	{
		//the number in the text, 0 when it is not a number
		public static int ToNullableInt32(this string s)
		{
			return Defined.ToNullableInt32(s);
		}
	}
}
