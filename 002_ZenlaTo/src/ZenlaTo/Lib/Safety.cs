/*
 * Derives a short passkey from a user name and checks a supplied passkey against it. MakeP runs
 * one round per digit of AMS: Boring shuffles the characters, then InverseByBase reverses them in
 * blocks as wide as that digit. ChangeChar then shifts each character using the first three
 * digits. CreateP and IsValidP both cut the result to _Length characters, so a key made by CreateP
 * passes IsValidP.
 */
using System;

namespace ZenlaTo.Lib
{
	/// <summary>
	/// هدف: تعیین صلاحیت کاربر با پسورد کنتر
	/// </summary>
	public static class Safety
	{
		/// <summary>
		/// دستیابی به کلمه عمور فقط تولید شده بر اساس  نام کاربر 
		/// نباید تولید شود
		/// </summary>
		/// <param name="userID"> نام کاربری کسب شده از سیستم فعال </param>
		public static bool IsValidP(string userID,string passkey)
		{
			// Blank or whitespace-only input fails here; a null argument throws on Trim.
			if(userID.Trim().Length==0 || passkey.Trim().Length ==0) return false;
			string Primesstr=MakeP(userID,AMS);
			if(Primesstr.Length>=_Length)
			{
				return (passkey==MakeP(userID,AMS).Substring(0,_Length));
			}
			else
			{
			   return  (passkey==MakeP(userID,AMS));
			}
		}

		/// <summary>
		/// آیا نام کاربران موضعی شما این تابع را صدا 
		/// خواهند زد تا به کلمه عبور ایشان دست یابند
		/// </summary>
		public static string CreateP(string userID)
		{
			if(userID.Trim().Length==0) return "";
			string Primesstr="";
				
			Primesstr=MakeP(userID,AMS);
			if(Primesstr.Length>=_Length)
			{
				return Primesstr.Substring(0,_Length);
			}
			else
			{
				return  Primesstr;
			}
		}

		#region Private
		private static string InverseByBase(string st,int MoveBase)
		{
			System.Text.StringBuilder res=new System.Text.StringBuilder();
			int Rsize;
			// Reverses fixed-width blocks; "abcdefg" with width 3 gives "cba", "fed", then "g", so
			// "cbafedg".
			for(int i=0;i<st.Length;i=i+MoveBase)
			{
				// اگر این مرحله تمام باشد
				if(i+MoveBase>st.Length-1)
				{
					Rsize=st.Length-i;
				}
				else
				{
					Rsize=MoveBase;
				}
				res.Append(InverseString(st.Substring(i,Rsize)));
			}
			return res.ToString();
		}

		private static string InverseString(string st)
		{
			System.Text.StringBuilder res=new System.Text.StringBuilder();
			for(int i=st.Length-1;i>=0;i--)
			{
				res.Append(st[i]);
			}
			return res.ToString();
		}

		private static string ConvertToLetterDigit(string st)
		{
			System.Text.StringBuilder res=new System.Text.StringBuilder();
			foreach(char ch in st)
			{
				if(!Char.IsLetterOrDigit(ch))
				{
					res.Append(Convert.ToInt16(ch).ToString());
				}
				else
				{
					res.Append(ch);
				}
			}
			return res.ToString();
		}

		private static string Boring(string st)
		{
			int idx;
			char ch2;
			for(int i=0;i<st.Length;i++)
			{
				// Moves the character at i to (i × its char code) mod length, working in place, so
				// later steps see earlier moves; "ab" becomes "ba" because 98 mod 2 is 0.
				idx=(i*Convert.ToUInt16(st[i]));
				idx=idx % (st.Length);

				ch2=st[i];
				st=st.Remove(i,1);
				st=st.Insert(idx,(ch2.ToString()));

			}
			return st;
		}

		private static string MakeP(string st,string Identifier)
		{
			int[] arr=new int[Identifier.Length];
			for(int i=0;i<Identifier.Length;i++)
			{
				// A non-digit in Identifier would throw FormatException.
				arr[i]=Convert.ToInt32(Identifier[i].ToString(), 10);
				st   =Boring(st);
				st   =InverseByBase(st,arr[i]);

			}

			System.Text.StringBuilder res=new System.Text.StringBuilder();
			foreach(char ch in st)
			{
				res.Append(ChangeChar(ch,arr));
			}
			return res.ToString();
		}

		private static char ChangeChar(char ch,int[] EnCode)
		{
			// Letters are uppercased first. Digits 0–4 and 5–9 swap halves, so '3' becomes '8'.
			// Any other character becomes '0'.
			ch=char.ToUpper(ch);  
			if(ch>='A' && ch <='H')
				return Convert.ToChar(Convert.ToInt16(ch)+(2*EnCode[0]));
			if(ch>='I' && ch <='P')
				return Convert.ToChar(Convert.ToInt16(ch)-(EnCode[2]));
			if(ch>='Q' && ch <='Z')
				return Convert.ToChar(Convert.ToInt16(ch)-(EnCode[1]));
			if(ch>='0' && ch <='4')
				return Convert.ToChar(Convert.ToInt16(ch)+(5));
			if(ch>='5' && ch <='9')
				return Convert.ToChar(Convert.ToInt16(ch)-(5));
			return '0';
		}
		#endregion

		/// <summary>
		/// Changing these digits changes every derived key, so keys issued before no longer
		/// validate.
		/// </summary>
		static string AMS="5894698231879218972561";
		static int _Length=10;
	}
}
