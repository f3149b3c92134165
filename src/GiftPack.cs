/*
 * Models a gift pack with a claim limit and a sale window that can repeat daily, weekly, monthly
 * or yearly. The constructor stores the limits and times, then builds a list of cycle windows from
 * startTime up to endTime. checkEnable reads the clock and reports whether now lies inside the
 * overall span and also inside one of those windows. bought only compares the claim count with the
 * limit and ignores time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GiftPack {
	public int productId;																	//禮包ID
	public int maxReclaim;																	//最多可領取次數
	public int reclaimed;																	//已領取次數
	public DateTime startTime;																//開始時間
	public DateTime endTime;																//結束時間

	public struct cycleTime{
		public DateTime cycleStart;
		public DateTime cycleEnd;

		public cycleTime(DateTime start, DateTime end){
			cycleStart = start;
			cycleEnd = end;
		}
	}
	public enum cycleType{
		NoCycle,																			//無
		DayCycle,																			//每天
		WeekCycle,																			//每週，以7天為一週期
		MonthCycle,																			//每月
		YearCycle																			//每年
	}


	public cycleType cycle;																	//回合週期
	public DateTime cycleStartTime;															//回合起始時間
	public DateTime cycleEndTime;															//回合結束時間
	
	public DateTime currentTime;
	List<cycleTime> cycleTimes;																//cycleTime 之 List
	
	public GiftPack(int ProductID, DateTime StartTime, DateTime EndTime, cycleType CycleType, DateTime CycleStartTime, DateTime CycleEndTime,
	                int MaxReclaim = 1, int Reclaim = 0){
		reclaimed 			= Reclaim;
		maxReclaim 			= MaxReclaim;
		
		productId 			= ProductID;
		startTime 			= StartTime;
		endTime 			= EndTime;
		
		cycle = CycleType;
		cycleStartTime = CycleStartTime;
		cycleEndTime = CycleEndTime;
		
		initCycleTimes ();
	}
	
	/// <summary>
	/// bought is true once reclaimed reaches maxReclaim. Setting it true uses up every claim;
	/// setting it false changes nothing.
	/// </summary>
	public bool bought{
		get {
			if (maxReclaim <= reclaimed){
				return true;
			}
			else {
				return false;
			}
		}
		
		set {
			if (value == true) {
				reclaimed = maxReclaim;
			}
		}
	}
	
	/// <summary>
	/// 依照起始時間以及結束時間與週期來初始化週期之起訖
	/// </summary>
	public void initCycleTimes(){
		cycleTimes = new List<cycleTime>();
		DateTime tmpStart, tmpEnd;
		
		switch (cycle) {
		case cycleType.DayCycle:
			// Daily windows take their date from startTime and only the time of day from the cycle
			// times. For example, a startTime of the 3rd at 08:00 and a cycle of 10:00–12:00 give
			// a first window of the 3rd, 10:00–12:00.
			tmpStart = new DateTime(startTime.Year, startTime.Month, startTime.Day,
			                        cycleStartTime.Hour, cycleStartTime.Minute, cycleStartTime.Second);
			tmpEnd = new DateTime(startTime.Year, startTime.Month, startTime.Day,
			                      cycleEndTime.Hour, cycleEndTime.Minute, cycleEndTime.Second);
			break;
		case cycleType.WeekCycle:
		// Weekly and monthly windows take the day of month from the cycle times and the year and
		// month from startTime. If that month lacks the day, the DateTime constructor throws
		// during construction.
		case cycleType.MonthCycle:
			tmpStart = new DateTime(startTime.Year, startTime.Month, cycleStartTime.Day,
			                        cycleStartTime.Hour, cycleStartTime.Minute, cycleStartTime.Second);
			tmpEnd = new DateTime(startTime.Year, startTime.Month, cycleEndTime.Day,
			                      cycleEndTime.Hour, cycleEndTime.Minute, cycleEndTime.Second);
			break;
		case cycleType.YearCycle:
			tmpStart = new DateTime(startTime.Year, cycleStartTime.Month, cycleStartTime.Day,
			                        cycleStartTime.Hour, cycleStartTime.Minute, cycleStartTime.Second);
			tmpEnd = new DateTime(startTime.Year, cycleEndTime.Month, cycleEndTime.Day,
			                      cycleEndTime.Hour, cycleEndTime.Minute, cycleEndTime.Second);
			break;
		case cycleType.NoCycle:
		default:
			tmpStart = startTime;
			tmpEnd = endTime;
			break;
		}
		
		cycleTimes.Add (new cycleTime (tmpStart, tmpEnd));
		
		// With NoCycle, the single window is the whole startTime–endTime span.
		if (cycle == cycleType.NoCycle)
			return;
		
		// Windows keep being added while the last window ends before endTime, so the final window
		// may run past endTime. checkEnable's overall-span test still excludes that extra time.
		TimeSpan timeRemaining = endTime - tmpEnd;
		while (timeRemaining.TotalSeconds > 0){
			switch (cycle){
			case cycleType.DayCycle:
				tmpStart = tmpStart.AddDays(1);
				tmpEnd = tmpEnd.AddDays(1);
				break;
			case cycleType.WeekCycle:
				tmpStart = tmpStart.AddDays(7);
				tmpEnd = tmpEnd.AddDays(7);
				break;
			case cycleType.MonthCycle:
				tmpStart = tmpStart.AddMonths(1);
				tmpEnd = tmpEnd.AddMonths(1);
				break;
			case cycleType.YearCycle:
				tmpStart = tmpStart.AddYears(1);
				tmpEnd = tmpEnd.AddYears(1);
				break;
			default:
				return;
			}
			cycleTimes.Add (new cycleTime(tmpStart, tmpEnd));
			timeRemaining = endTime - tmpEnd;
		}
	}
	
	
	public bool checkEnable(){
		currentTime = DateTime.Now;	
		
		TimeSpan timeSinceStart = currentTime - startTime;
		TimeSpan timeSinceEnd = currentTime - endTime;
		
		// Both tests are strict, so the exact start or end instant counts as not enabled. The
		// foreach is this if's whole body.
		if (timeSinceStart.TotalSeconds > 0 && timeSinceEnd.TotalSeconds < 0)
			foreach (cycleTime current in cycleTimes){
			timeSinceStart = currentTime - current.cycleStart;
			timeSinceEnd = currentTime - current.cycleEnd;
			
			// It returns on the first window that contains now; any single match is enough.
			if (timeSinceStart.TotalSeconds > 0 && timeSinceEnd.TotalSeconds < 0){
				return true;
			}
		}
		
		return false;
	}
}
