/*
 * Keeps shared static data built through EdwardsMath. InitializeTables sets up the base point once
 * in three forms, and EnsureTables then fills Tables with 448 entries derived from it by repeated
 * DoubleInPlace calls. Each builder rechecks its condition inside its own lock, so a caller that
 * waited does not rebuild. BuildTables copies basePoint, so InitializeTables must run before
 * EnsureTables. EnsureParameters wraps the fixed paramTable in a CipherParams.
 */
using System;






using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class TableCache {
		/// <summary>
		/// Null until EnsureTables runs, and afterwards 448 entries.
		/// </summary>
		public static nsoftware.IPWorksBLE.Cryptography.UIntGroup[] Tables;

		public static nsoftware.IPWorksBLE.Cryptography.UIntTriple[] Extras = null;

		public static nsoftware.IPWorksBLE.Cryptography.CipherParams Params = null;

		private static nsoftware.IPWorksBLE.Cryptography.UIntPair seedPoint = new nsoftware.IPWorksBLE.Cryptography.UIntPair();

		private static nsoftware.IPWorksBLE.Cryptography.UIntGroup basePoint = new nsoftware.IPWorksBLE.Cryptography.UIntGroup();

		private static nsoftware.IPWorksBLE.Cryptography.UIntBand basePointBand = new nsoftware.IPWorksBLE.Cryptography.UIntBand();

		/// <summary>
		/// Fixed values handed to CipherParams by EnsureParameters.
		/// </summary>
		private static uint[] paramTable = new uint[] {1420278541u, 3699850605u, 1916432554u, 3734191501u, 1361693039u, 1001465014u, 2201345046u};

		private static bool initialized = false;

		private static Object initializeLock = new Object();

		private static Object tablesLock = new Object();

		public static void InitializeTables()
		{
			if (!nsoftware.IPWorksBLE.Cryptography.TableCache.initialized) {
				lock(nsoftware.IPWorksBLE.Cryptography.TableCache.initializeLock) {
					// The flag is rechecked inside the lock so a thread that waited does not
					// repeat the setup. It is set only after all three conversions have run.
					if (!nsoftware.IPWorksBLE.Cryptography.TableCache.initialized) {
						EdwardsMath.SetBase448(nsoftware.IPWorksBLE.Cryptography.TableCache.seedPoint);
						EdwardsMath.FromAffine(ref nsoftware.IPWorksBLE.Cryptography.TableCache.basePoint, nsoftware.IPWorksBLE.Cryptography.TableCache.seedPoint);
						EdwardsMath.ToAdditionForm(ref nsoftware.IPWorksBLE.Cryptography.TableCache.basePointBand, nsoftware.IPWorksBLE.Cryptography.TableCache.basePoint);
						nsoftware.IPWorksBLE.Cryptography.TableCache.initialized = true;
					}
				}
			}
		}

		public static void EnsureTables()
		{
			// An empty array counts as not built, the same as null.
			if (nsoftware.IPWorksBLE.Cryptography.TableCache.Tables == null || nsoftware.IPWorksBLE.Cryptography.TableCache.Tables.Length == 0) {
				lock(nsoftware.IPWorksBLE.Cryptography.TableCache.tablesLock) {
					if (nsoftware.IPWorksBLE.Cryptography.TableCache.Tables == null || nsoftware.IPWorksBLE.Cryptography.TableCache.Tables.Length == 0) {
						nsoftware.IPWorksBLE.Cryptography.TableCache.Tables = nsoftware.IPWorksBLE.Cryptography.TableCache.BuildTables();
					}
				}
			}
		}

		/// <summary>
		/// Entry i is a copy of basePoint after i applications of EdwardsMath.DoubleInPlace, so
		/// entry 0 equals basePoint. The working point is its own copy, leaving basePoint
		/// unchanged. An already filled Tables is returned as is.
		/// </summary>
		public static nsoftware.IPWorksBLE.Cryptography.UIntGroup[] BuildTables()
		{
			if (nsoftware.IPWorksBLE.Cryptography.TableCache.Tables != null && nsoftware.IPWorksBLE.Cryptography.TableCache.Tables.Length != 0) {
				return nsoftware.IPWorksBLE.Cryptography.TableCache.Tables;
			}
			nsoftware.IPWorksBLE.Cryptography.UIntGroup point = new nsoftware.IPWorksBLE.Cryptography.UIntGroup();
			EdwardsMath.Copy(ref point, nsoftware.IPWorksBLE.Cryptography.TableCache.basePoint);
			nsoftware.IPWorksBLE.Cryptography.UIntGroup[] tables = new nsoftware.IPWorksBLE.Cryptography.UIntGroup[448];
			for (int index = 0; index < tables.Length; index++) {
				tables[index] = new nsoftware.IPWorksBLE.Cryptography.UIntGroup();
			}
			EdwardsMath.Copy(ref tables[0], point);
			for (int index = 1; index <= (tables.Length - 1); index++) {
				EdwardsMath.DoubleInPlace(point);
				EdwardsMath.Copy(ref tables[index], point);
			}
			return tables;
		}

		public static void EnsureParameters()
		{
			if (nsoftware.IPWorksBLE.Cryptography.TableCache.Params == null) {
				int rounds = 14;
				uint seed = 30u;
				int limit = nsoftware.IPWorksBLE.Cryptography.TableCache.paramTable.Length;
				// Creates parameters with 14 rounds, seed 30 and a limit equal to paramTable's
				// length, which is 7. The table is shared by reference.
				nsoftware.IPWorksBLE.Cryptography.TableCache.Params = new nsoftware.IPWorksBLE.Cryptography.CipherParams(rounds, seed, limit, nsoftware.IPWorksBLE.Cryptography.TableCache.paramTable);
			}
		}
	}
}
