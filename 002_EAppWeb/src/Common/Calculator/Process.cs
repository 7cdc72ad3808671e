/*
 * The premium calculator of the illustration form: the yearly premium of the base product and of
 * each rider. Every rate below is this project's own table, kept here for illustrations; none is
 * taken from an insurer's tariff. A premium is the amount times a rate per 1,000 of the amount,
 * read by the insured person's age band (and by gender where the call passes one), rounded to the
 * whole dong. The hospital rider instead has a yearly premium for each plan and age band.
 */
using System;
using System.Collections.Generic;

namespace EApp.Web.Common.Calculator
{
    public class Process
    {
        #region Rates

        /// <summary>Gender value of a man; any other value takes the women's rate.</summary>
        public const int Nam = 1;

        // { from age, to age, rate per 1,000 }
        private static readonly double[,] PhiCoBanRates =
        {
            { 0, 17, 10 }, { 18, 30, 14 }, { 31, 40, 18 }, { 41, 50, 26 }, { 51, 60, 40 }, { 61, 65, 58 }
        };

        // { from age, to age, rate per 1,000 for a man, rate per 1,000 for a woman }
        private static readonly double[,] BenhHiemNgheoRates =
        {
            { 0, 17, 1.2, 1.0 }, { 18, 35, 1.8, 1.6 }, { 36, 50, 4.5, 4.0 }, { 51, 60, 9.8, 8.2 }
        };

        private static readonly double[,] BenhHiemNgheoCI20Rates =
        {
            { 0, 17, 0.8, 0.7 }, { 18, 35, 1.3, 1.1 }, { 36, 50, 3.2, 2.9 }, { 51, 60, 7.0, 5.9 }
        };

        // { from age, to age, rate per 1,000 }
        private static readonly double[,] TV_TTTBVVRates = { { 0, 17, 1.0 }, { 18, 50, 1.5 }, { 51, 65, 2.5 } };

        private static readonly double[,] TTVVRates = { { 0, 17, 0.6 }, { 18, 50, 0.9 }, { 51, 65, 1.4 } };

        private static readonly double[,] HoTroThuNhapRates = { { 18, 45, 3.0 }, { 46, 60, 5.5 } };

        // The form's LuaChonTienBaoHiem: plan => { from age, to age, yearly premium }
        private static readonly Dictionary<int, double[,]> NamVienPlans = new Dictionary<int, double[,]>
        {
            { 1, new double[,] { { 0, 17, 600000 }, { 18, 45, 800000 }, { 46, 60, 1200000 } } },
            { 2, new double[,] { { 0, 17, 1100000 }, { 18, 45, 1500000 }, { 46, 60, 2300000 } } },
            { 3, new double[,] { { 0, 17, 2000000 }, { 18, 45, 2800000 }, { 46, 60, 4300000 } } }
        };

        #endregion

        public static double PhiBaoHiemCoBan(double soTienBaoHiem, int age)
        {
            var rate = RateFor(PhiCoBanRates, age, 2);
            return soTienBaoHiem <= 0 || rate == null ? 0 : Math.Round(soTienBaoHiem * rate.Value / 1000);
        }

        public static BaoHiemBoTro_Result BHBT_BenhHiemNgheo(double amount, int age, int gender)
        {
            return PremiumByRate(amount, age, BenhHiemNgheoRates, gender == Nam ? 2 : 3);
        }

        public static BaoHiemBoTro_Result BHBT_BenhHiemNgheo_CI20(double amount, int age, int gender)
        {
            return PremiumByRate(amount, age, BenhHiemNgheoCI20Rates, gender == Nam ? 2 : 3);
        }

        public static BaoHiemBoTro_Result BHBT_NamVien(int luachon, int age)
        {
            double[,] plan;
            if (!NamVienPlans.TryGetValue(luachon, out plan))
            {
                return Error("Lựa chọn quyền lợi nằm viện không hợp lệ !");
            }
            var premium = RateFor(plan, age, 2);
            return premium == null ? AgeError(plan) : new BaoHiemBoTro_Result { Value = premium.Value };
        }

        /// <summary>
        /// The base sum insured (soTienBaoHiem) bounds the rider amount in the form's checks; the
        /// rate itself depends on the rider amount and age alone.
        /// </summary>
        public static BaoHiemBoTro_Result BHBT_TV_TTTBVV(double amount, double soTienBaoHiem, int age)
        {
            return PremiumByRate(amount, age, TV_TTTBVVRates, 2);
        }

        public static BaoHiemBoTro_Result BHBT_TTVV(double amount, double soTienBaoHiem, int age)
        {
            return PremiumByRate(amount, age, TTVVRates, 2);
        }

        public static BaoHiemBoTro_Result BHBT_HoTroThuNhap(double amount, double soTienBaoHiem, int age)
        {
            return PremiumByRate(amount, age, HoTroThuNhapRates, 2);
        }

        private static BaoHiemBoTro_Result PremiumByRate(double amount, int age, double[,] rates, int column)
        {
            if (amount <= 0)
            {
                return Error("Số tiền bảo hiểm phải lớn hơn 0 !");
            }
            var rate = RateFor(rates, age, column);
            return rate == null ? AgeError(rates) : new BaoHiemBoTro_Result { Value = Math.Round(amount * rate.Value / 1000) };
        }

        private static double? RateFor(double[,] table, int age, int column)
        {
            for (int i = 0; i < table.GetLength(0); i++)
            {
                if (age >= table[i, 0] && age <= table[i, 1])
                {
                    return table[i, column];
                }
            }
            return null;
        }

        private static BaoHiemBoTro_Result AgeError(double[,] table)
        {
            return Error(string.Format("Tuổi người được bảo hiểm phải từ {0} đến {1} !", table[0, 0], table[table.GetLength(0) - 1, 1]));
        }

        private static BaoHiemBoTro_Result Error(string message)
        {
            return new BaoHiemBoTro_Result { IsError = true, Message = message, Value = 0 };
        }
    }
}
