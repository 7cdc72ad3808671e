/*
 * Groups the texts by subject, each group under a Vietnamese heading: insured person, individual
 * buyer, organisation buyer, illustration and riders. Every member is a const string, so an
 * assembly that reads one copies the text in when it is built and must be rebuilt to show an edit.
 * Only texts live here; no member checks a value.
 */
namespace EApp.Utils
{
    /// <summary>
    /// The messages that the illustration form shows when a field is missing or out of range.
    /// </summary>
    public static class ValidateConst
    {
        // Người được bảo hiểm
        public const string BeneficiaryFullnameEmpty = "Vui lòng nhập họ tên người được bảo hiểm";
        /// <summary>
        /// Gender uses chọn (choose), while most fields use nhập (enter). The rest of this group
        /// covers the insured person's birth date, identity, work, income, address and phone.
        /// </summary>
        public const string BeneficiaryGenderEmpty = "Vui lòng chọn giới tính người được bảo hiểm";
        public const string BeneficiaryBirthEmpty = "Vui lòng nhập ngày sinh người được bảo hiểm";
        public const string BeneficiaryIdentityNumEmpty = "Vui lòng nhập số giấy tờ tùy thân người được bảo hiểm";
        /// <summary>
        /// Asks for the date the insured person's identity document was issued; the next line asks
        /// for its place of issue.
        /// </summary>
        public const string BeneficiaryIdentityDateNumEmpty = "Vui lòng nhập ngày cấp giấy tờ tùy thân người được bảo hiểm";
        public const string BeneficiaryIdentityPlaceNumEmpty = "Vui lòng nhập nơi cấp giấy tờ tùy thân người được bảo hiểm";
        public const string BeneficiaryCareerDetailNumEmpty = "Vui lòng nhập nghề nghiệp người được bảo hiểm";
        public const string BeneficiaryWorkPlaceNumEmpty = "Vui lòng nhập nơi làm việc người được bảo hiểm";
        public const string BeneficiaryIncomeAverageNumEmpty = "Vui lòng nhập thu nhập bình quân người được bảo hiểm";
        public const string BeneficiaryAndressPermanentNumEmpty = "Vui lòng nhập địa chỉ thường trú người được bảo hiểm";
        public const string BeneficiaryPhoneEmpty = "Vui lòng nhập số điện thoại người được bảo hiểm";

        // Bên mua bảo hiểm là cá nhân
        public const string BuyFullNameEmpty = "Vui lòng nhập họ tên bên mua bảo hiểm";
        /// <summary>
        /// The individual-buyer texts follow the insured-person pattern, with bên mua bảo hiểm (the
        /// buyer) in place of the insured person, and add a contact address.
        /// </summary>
        public const string BuyGenderEmpty = "Vui lòng chọn giới tính bên mua bảo hiểm";
        public const string BuyBirthDayEmpty = "Vui lòng nhập ngày sinh bên mua bảo hiểm";
        public const string BuyIdentityNumEmpty = "Vui lòng nhập số giấy tờ tùy thân bên mua bảo hiểm";
        public const string BuyIdentityDateEmpty = "Vui lòng nhập ngày cấp giấy tờ tùy thân bên mua bảo hiểm";
        public const string BuyIdentityPlaceEmpty = "Vui lòng nhập nơi cấp giấy tờ tùy thân bên mua bảo hiểm";
        public const string BuyCareerDetailEmpty = "Vui lòng nhập nghề nghiệp bên mua bảo hiểm";
        public const string BuyWorkPlaceEmpty = "Vui lòng nhập nơi làm việc bên mua bảo hiểm";
        public const string BuyIncomeAverageEmpty = "Vui lòng nhập thu nhập bình quân bên mua bảo hiểm";
        public const string BuyAndressPermanentEmpty = "Vui lòng nhập địa chỉ thường trú bên mua bảo hiểm";
        public const string BuyAndressForeignEmpty = "Vui lòng nhập địa chỉ liên hệ bên mua bảo hiểm";
        public const string BuyPhoneEmpty = "Vui lòng nhập số điện thoại bên mua bảo hiểm";

        // Bên mua bảo hiểm là tổ chức
        public const string OrgannizationNameEmpty = "Vui lòng nhập tên tổ chức";
        /// <summary>
        /// The organisation texts first cover the business: licence number, licence date, tax code,
        /// contact address and phone. From OrgannizationFullNameEmpty on, they cover the
        /// representative (người đại diện).
        /// </summary>
        public const string BusinessNumEmpty = "Vui lòng nhập số giấy phép kinh doanh";
        public const string DateOfLicenseEmpty = "Vui lòng nhập ngày cấp giấy phép kinh doanh";
        public const string TaxCodeEmpty = "Vui lòng nhập mã số thuế";
        public const string AndressContactEmpty = "Vui lòng nhập địa chỉ liên hệ của tổ chức";
        public const string OrgannizationPhone1Empty = "Vui lòng nhập số điện thoại của tổ chức";
        public const string OrgannizationFullNameEmpty = "Vui lòng nhập họ tên người đại diện";
        public const string OrgannizationBirthDayEmpty = "Vui lòng nhập ngày sinh người đại diện";
        public const string OrgannizationIdentityNumEmpty = "Vui lòng nhập số giấy tờ tùy thân người đại diện";
        /// <summary>
        /// Asks for the issue date of the representative's identity document.
        /// </summary>
        public const string OrgannizationBirthDateEmpty = "Vui lòng nhập ngày cấp giấy tờ tùy thân người đại diện";
        public const string OrgannizationBirthPlaceEmpty = "Vui lòng nhập nơi cấp giấy tờ tùy thân người đại diện";
        public const string OrgannizationAndressPermanentEmpty = "Vui lòng nhập địa chỉ thường trú người đại diện";
        public const string OrgannizationPhoneEmpty = "Vui lòng nhập số điện thoại người đại diện";

        // Bảng minh họa
        public const string BMHInterestIdEmpty = "Vui lòng chọn lãi suất minh họa";
        public const string BMH_AgeExpireID_Empty = "Vui lòng chọn tuổi kết thúc hợp đồng";
        public const string BMHInsuranceTotalEmpty = "Vui lòng nhập số tiền bảo hiểm";
        /// <summary>
        /// States a floor of 6,000,000 dong for the base premium.
        /// </summary>
        public const string BMH_InsuranceFeebase_Min = "Phí bảo hiểm cơ bản phải từ 6.000.000 đồng trở lên";
        public const string BMHInsuranceDurationPaidEmpty = "Vui lòng nhập thời hạn đóng phí";
        /// <summary>
        /// States a minimum premium payment term of 4 years.
        /// </summary>
        public const string BMHInsuranceDurationPaidMin = "Thời hạn đóng phí tối thiểu là 4 năm";
        public const string BMHInsuranceFeeTimeEmpty = "Vui lòng nhập thời gian đóng phí bảo hiểm đóng thêm";
        /// <summary>
        /// States a floor of 100,000 dong for the extra premium.
        /// </summary>
        public const string BMHInsuranceFeeBaseMoreMin = "Phí bảo hiểm đóng thêm tối thiểu là 100.000 đồng";
        public const string BMHInsuranceFeeRecuringEmpty = "Vui lòng chọn định kỳ đóng phí";

        // Bảo hiểm bổ trợ
        public const string BMHInsuranceMoreIllustrationEmpty = "Vui lòng nhập số tiền bảo hiểm của sản phẩm bổ trợ";
        /// <summary>
        /// States a cap of 5 billion dong on the total sum insured for insured people under 18.
        /// </summary>
        public const string BMH_BHBT_TongSoTien_BHBS = "Tổng số tiền bảo hiểm của người dưới 18 tuổi không được vượt quá 5 tỷ đồng";
        /// <summary>
        /// Caps the total critical illness sum insured at the base sum insured.
        /// </summary>
        public const string BMH_BHBT_Tong_CI20_CI2019 = "Tổng số tiền bảo hiểm bệnh hiểm nghèo không được vượt quá số tiền bảo hiểm cơ bản";
        /// <summary>
        /// CI20 on its own has two caps, each with its own text: the base sum insured here and 4
        /// billion dong on the next line.
        /// </summary>
        public const string BMH_BHBT_BenhHiemNgheo_CI20 = "Số tiền bảo hiểm bệnh hiểm nghèo CI20 không được vượt quá số tiền bảo hiểm cơ bản";
        public const string BMH_BHBT_BenhHiemNgheo_CI20_4Ty = "Số tiền bảo hiểm bệnh hiểm nghèo CI20 không được vượt quá 4 tỷ đồng";
        /// <summary>
        /// Under 18, the total accident sum insured may not exceed the base sum insured, which is
        /// tighter than the 5 times base stated on the next line.
        /// </summary>
        public const string BMH_BHBT_TongSoTien_1 = "Với người dưới 18 tuổi, tổng số tiền bảo hiểm tai nạn không được vượt quá số tiền bảo hiểm cơ bản";
        public const string BMH_BHBT_TongSoTien_2 = "Tổng số tiền bảo hiểm tai nạn không được vượt quá 5 lần số tiền bảo hiểm cơ bản";
    }
}
