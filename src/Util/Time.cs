/*
 * Formats the current local time as a timestamp; month through second are zero-padded to two
 * digits, milliseconds are not.
 */
using UnityEngine;
using System;

namespace Util {
public class Time {
	public static string TodayText {
		get {
			DateTime date = DateTime.Now;

			return string.Format( "{0}-{1:D2}-{2:D2} {3:D2}시{4:D2}분{5:D2}.{6}초", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond );
		}
	}
}	//	Time
}	//	namespace Util
