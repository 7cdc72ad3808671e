/*
 * Plain data classes with public get/set properties and no behaviour of their own. The two row
 * classes hold every value as a string, and PDF_JSON_Result carries one list of each row class
 * together with a boolean flag and a message. DanhSachRutTien pairs an int with a double, and
 * BaoHiemBoTro_Result pairs an error flag and message with a double Value. Each constructor sets
 * defaults, so a new object holds empty strings in the fields it assigns and already-allocated
 * lists.
 */
using System.Collections.Generic;
using System.Web;

namespace EApp.Web.Common.Calculator
{
    /// <summary>
    /// One row of string values, where the _5 and _7 properties are separate columns beside the
    /// unsuffixed QuyenLoiTuVong, GiaTriTaiKhoan and GiaTriHoanLai.
    /// </summary>
    public class PDF_QuyenLoiBH_GiaTriTS
    {
        public string NamTuoi { get; set; }
        public string PhiBH_DuKien { get; set; }
        public string PhiBH_LuyKe { get; set; }
        public string QuyenLoiThuong { get; set; }
        public string QuyenLoiTuVong { get; set; }

        public string GiaTriTaiKhoan { get; set; }
        public string GiaTriHoanLai { get; set; }

        public string QuyenLoiTuVong_5 { get; set; }
        public string GiaTriTaiKhoan_5 { get; set; }
        public string GiaTriHoanLai_5 { get; set; }

        public string QuyenLoiTuVong_7 { get; set; }
        public string GiaTriTaiKhoan_7 { get; set; }
        public string GiaTriHoanLai_7 { get; set; }

        public string SoTienRutRa { get; set; }
        /// <summary>
        /// Sets every property to string.Empty, so code reading a row that was never filled gets
        /// empty strings instead of null.
        /// </summary>
        public PDF_QuyenLoiBH_GiaTriTS()
        {
            NamTuoi = string.Empty;
            PhiBH_DuKien = string.Empty;
            PhiBH_LuyKe = string.Empty;
            QuyenLoiThuong = string.Empty;
            QuyenLoiTuVong = string.Empty;
            QuyenLoiTuVong_5 = string.Empty;
            QuyenLoiTuVong_7 = string.Empty;
            GiaTriTaiKhoan = string.Empty;
            GiaTriTaiKhoan_5 = string.Empty;
            GiaTriTaiKhoan_7 = string.Empty;
            GiaTriHoanLai = string.Empty;
            GiaTriHoanLai_5 = string.Empty;
            GiaTriHoanLai_7 = string.Empty;
            SoTienRutRa = string.Empty;
        }
    }

    public class PDF_ChiPhiLaiXuatCamKet
    {
        public string NamHopDong { get; set; }
        public string PhiBH_DuKien { get; set; }
        public string PhiBHRuiDo { get; set; }
        public string PhiBanDau { get; set; }
        public string PhiQLHopDong { get; set; }
        public string PhiPhanBo { get; set; }
        public string QuyenLoiBHBoSung { get; set; }
        public string QuyenLoiTuVong { get; set; }

        public string GiaTriTaiKhoanCamKet { get; set; }
        public string GiaTriTaiKhoan_7 { get; set; }

        public PDF_ChiPhiLaiXuatCamKet()
        {
            NamHopDong = string.Empty;
            PhiBH_DuKien = string.Empty;
            PhiBHRuiDo = string.Empty;
            PhiBanDau = string.Empty;
            PhiPhanBo = string.Empty;
            QuyenLoiBHBoSung = string.Empty;
            QuyenLoiTuVong = string.Empty;

            GiaTriTaiKhoanCamKet = string.Empty;
            GiaTriTaiKhoan_7 = string.Empty;
        }
    }

    public class PDF_JSON_Result
    {
        public bool flag { get; set; }
        public string Message { get; set; }

        public List<PDF_QuyenLoiBH_GiaTriTS> List_PDF_QuyenLoiBH_GiaTriTS { get; set; }
        public List<PDF_ChiPhiLaiXuatCamKet> List_PDF_ChiPhiLaiXuatCamKet { get; set; }

        public PDF_JSON_Result()
        {
            // A new result starts with flag true and an empty Message until a caller changes them.
            flag = true;
            Message = string.Empty;

            // Both lists are created here, so callers can add rows straight away without checking
            // for null.
            List_PDF_QuyenLoiBH_GiaTriTS = new List<PDF_QuyenLoiBH_GiaTriTS>();
            List_PDF_ChiPhiLaiXuatCamKet = new List<PDF_ChiPhiLaiXuatCamKet>();
        }
    }

    public class DanhSachRutTien
    {
        public int NamRut { get; set; }
        public double SoTienRut { get; set; }

        public DanhSachRutTien()
        {
            // NamRut starts at 1 rather than 0, so a new entry holds NamRut 1 and SoTienRut 0.
            NamRut = 1;
            SoTienRut = 0;
        }
    }

    public class BaoHiemBoTro_Result
    {
        public bool IsError { get; set; }
        public string Message { get; set; }
        public double Value { get; set; }

        public BaoHiemBoTro_Result()
        {
            // A new result has IsError false, an empty Message and Value 0.
            IsError = false;
            Message = string.Empty;
            Value = 0;
        }
    }
}
