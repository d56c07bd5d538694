/*
 * Gives fixed Guid identifiers for a purchase wizard: the container, the wizard form, its single
 * main step, and sixteen input controls on that step. Each input control also nests a ClusterID
 * class that holds a second, separate Guid. A PurchaseID class beside Form pairs a Guid with a
 * Name string. Every value sits in a static readonly field assigned by the owning class's static
 * constructor. Each nested class initializes on its own first use, independently of its parents.
 */
using System;
namespace GarviViaMetadataDecl2
{
    public static class CPGPurchaseWizardFormConst
    {
        /// <summary>
        /// The outermost ID stands for the whole container. It is not derived from, or linked to,
        /// the Form, MainStep or control values beneath it.
        /// </summary>
        public readonly static System.Guid ID;

        /// <summary>
        /// Runs once per application domain, on first access to CPGPurchaseWizardFormConst.ID. The
        /// runtime ensures the assignment finishes before any reader sees the field.
        /// </summary>
        static CPGPurchaseWizardFormConst()
        {
            ID = new System.Guid(0xd7a10dbd, 0x57eb, 0x4e86, 0xa0, 0xef, 0xa8, 0xfa, 0x5d, 0xc1, 0xf4, 0x0a);
        }

        /// <summary>
        /// Визард Новая покупка
        /// </summary>
        public static class Form
        {
            /// <summary>
            /// Form.ID sits one level below the container ID. The two must not be swapped, even
            /// though both are plain Guid fields and the compiler cannot tell them apart.
            /// </summary>
            public readonly static System.Guid ID;
            static Form()
            {
                ID = new System.Guid(0xfd216dfc, 0x424f, 0x42b5, 0xa3, 0xb8, 0xf9, 0x1c, 0x0e, 0x8c, 0x1e, 0x51);
            }

            /// <summary>
            /// Основной шаг
            /// </summary>
            public static class MainStep
            {
                /// <summary>
                /// MainStep is the only class under Form, and every input control below is nested
                /// in it. Each control path therefore reads
                /// CPGPurchaseWizardFormConst.Form.MainStep.&lt;control&gt;.ID.
                /// </summary>
                public readonly static System.Guid ID;
                static MainStep()
                {
                    ID = new System.Guid(0xd2bc2e26, 0x83db, 0x4c5e, 0x8e, 0x41, 0x15, 0x97, 0xa5, 0x83, 0x76, 0x1f);
                }
                /// <summary>
                /// Повод поиска новых покупок
                /// </summary>
                public static class PGPurchaseClientLastUpdateDateInputControl
                {

                    /// <summary>
                    /// The control's own ID and the ID inside its ClusterID class are two distinct
                    /// values. Code that needs the cluster value must read ClusterID.ID, not this
                    /// field.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseClientLastUpdateDateInputControl()
                    {
                        ID = new System.Guid(0xd963e922, 0x7eab, 0x457c, 0xab, 0xb4, 0x03, 0x36, 0xf1, 0xfa, 0x66, 0x07);
                    }
                    /// <summary>
                    /// ClusterID here is a class, not a value; the Guid lives in its ID field.
                    /// Every input control below declares its own ClusterID with a different value,
                    /// so the same short name leads to sixteen separate Guids.
                    /// </summary>
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0xd384911b, 0x65b2, 0x4178, 0x97, 0x8d, 0x85, 0x8a, 0x7c, 0x39, 0x32, 0x76);
                        }
                    }
                }
                /// <summary>
                /// Дата покупки
                /// </summary>
                public static class PGPurchasePurchaseDateInputControl
                {

                    /// <summary>
                    /// Reading this control's ID triggers only this constructor. Form and MainStep
                    /// stay uninitialized until their own members are read.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchasePurchaseDateInputControl()
                    {
                        ID = new System.Guid(0x1789bd0f, 0xd227, 0x438c, 0x94, 0x89, 0x3d, 0xa8, 0xec, 0xed, 0x99, 0x06);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0xa4c25d8a, 0xcb26, 0x4c12, 0x95, 0xbb, 0xd5, 0x1b, 0x8e, 0x94, 0xa9, 0x0c);
                        }
                    }
                }
                /// <summary>
                /// Приложение которому пренадлежит оценка которая описывает поиск новых покупок
                /// </summary>
                public static class PGPurchaseApplicationIDInputControl
                {

                    /// <summary>
                    /// ApplicationID appears here only as part of the control's name. This class is
                    /// unrelated to the ApplicationID classes in CPGRatingsGridDataConst, which
                    /// hold their own Guids.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseApplicationIDInputControl()
                    {
                        ID = new System.Guid(0x1bd21df7, 0xd8e6, 0x4029, 0xb7, 0x56, 0x2e, 0xf5, 0x5d, 0xb2, 0xd5, 0xc5);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x58bc5bb0, 0x4b63, 0x4742, 0x85, 0x8b, 0xec, 0x44, 0xc6, 0xb5, 0x68, 0x26);
                        }
                    }
                }
                /// <summary>
                /// Последняя дата обновления на сервере
                /// </summary>
                public static class PGPurchaseServerLastUpdateDateInputControl
                {

                    /// <summary>
                    /// This control and PGPurchaseClientLastUpdateDateInputControl differ by one
                    /// word. Both expose a Guid ID, so the compiler cannot catch a mix-up between
                    /// them; only the path distinguishes them.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseServerLastUpdateDateInputControl()
                    {
                        ID = new System.Guid(0x15c84f6a, 0xe772, 0x49d8, 0x96, 0x30, 0x61, 0x2c, 0x68, 0xaf, 0xe6, 0x2f);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0xc9f82073, 0x46dc, 0x435b, 0x89, 0xe0, 0x7b, 0xaa, 0x6b, 0x79, 0xf6, 0xcf);
                        }
                    }
                }
                /// <summary>
                /// Сумма Покупки
                /// </summary>
                public static class PGPurchaseSumInputControl
                {

                    /// <summary>
                    /// PGPurchaseSumInputControl and PGPurchaseInternalCurrencySumInputControl both
                    /// name sums but carry unrelated Guids. Picking the wrong class still yields a
                    /// valid value, just for the other control.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseSumInputControl()
                    {
                        ID = new System.Guid(0xeb7f3614, 0x921b, 0x409e, 0xbf, 0x6f, 0x61, 0x3a, 0x49, 0x80, 0x66, 0xf7);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x102e6859, 0xe3c7, 0x4b17, 0xa6, 0xf8, 0x07, 0x3d, 0xf5, 0x33, 0x27, 0xeb);
                        }
                    }
                }
                /// <summary>
                /// Тип локализованной функциональности
                /// </summary>
                public static class PGPurchaseFunctionalityTypeInputControl
                {

                    /// <summary>
                    /// The class holds identifiers only; no list of functionality types is declared
                    /// here.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseFunctionalityTypeInputControl()
                    {
                        ID = new System.Guid(0x07bb7706, 0x74ea, 0x46a4, 0x81, 0xb1, 0x94, 0x7a, 0x5a, 0x12, 0xe0, 0x2b);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x14098536, 0x35bc, 0x4d63, 0xb3, 0xe2, 0x20, 0x3b, 0xe3, 0xc6, 0x7a, 0x5e);
                        }
                    }
                }
                /// <summary>
                /// Время в игре
                /// </summary>
                public static class PGPurchaseGameTimeInputControl
                {

                    /// <summary>
                    /// The Guid constructor used here takes one 32-bit part, two 16-bit parts and
                    /// eight bytes. The literal groups therefore read left to right as the usual
                    /// text form: this ID prints as df11bef6-925c-4228-8984-6af89a707fb6.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseGameTimeInputControl()
                    {
                        ID = new System.Guid(0xdf11bef6, 0x925c, 0x4228, 0x89, 0x84, 0x6a, 0xf8, 0x9a, 0x70, 0x7f, 0xb6);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x808d2cae, 0x96a9, 0x40ee, 0x96, 0xa8, 0xca, 0x60, 0x15, 0xb4, 0x49, 0x02);
                        }
                    }
                }
                /// <summary>
                /// Идентификатор продукта в магазине
                /// </summary>
                public static class PGPurchaseStoreProductIDInputControl
                {

                    /// <summary>
                    /// StoreProductID and StorePurchaseID, declared further down, differ by one
                    /// word and hold different Guids. Check the full name when referencing either.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseStoreProductIDInputControl()
                    {
                        ID = new System.Guid(0x6c22aaff, 0xae83, 0x42fb, 0xa6, 0xe4, 0x4c, 0x91, 0x77, 0x75, 0xcc, 0xa3);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0xf1162786, 0x9189, 0x4be1, 0xb3, 0xf7, 0xe5, 0x9a, 0xf1, 0xeb, 0xe7, 0x41);
                        }
                    }
                }
                /// <summary>
                /// Сумма покупки железных монет
                /// </summary>
                public static class PGPurchaseInternalCurrencySumInputControl
                {

                    /// <summary>
                    /// This control's ClusterID holds its own Guid, distinct from the one in
                    /// PGPurchaseSumInputControl.ClusterID.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseInternalCurrencySumInputControl()
                    {
                        ID = new System.Guid(0xbac9c230, 0xc144, 0x40a4, 0xb3, 0x55, 0x66, 0x7d, 0x0a, 0x67, 0xc2, 0x24);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x155aa379, 0x6c48, 0x4497, 0x80, 0xac, 0x7e, 0x8c, 0x0f, 0xc1, 0xa9, 0x7b);
                        }
                    }
                }
                /// <summary>
                /// Идентификатор товара в магазине
                /// </summary>
                public static class PGPurchaseStorePurchaseIDInputControl
                {

                    /// <summary>
                    /// The counterpart of PGPurchaseStoreProductIDInputControl. Its ID and
                    /// ClusterID.ID match neither of that control's values.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseStorePurchaseIDInputControl()
                    {
                        ID = new System.Guid(0xcb8fd68b, 0x64e8, 0x4a53, 0x84, 0x43, 0xc6, 0x95, 0x50, 0xe8, 0x7b, 0x20);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0xef96fcb4, 0xd1a4, 0x49e2, 0xa3, 0x4e, 0x6c, 0xd9, 0xf7, 0x40, 0x42, 0x1c);
                        }
                    }
                }
                /// <summary>
                /// Способ покупки
                /// </summary>
                public static class PGPurchaseSourceTypeInputControl
                {

                    /// <summary>
                    /// Access order across controls does not matter. Reading ClusterID.ID here runs
                    /// only ClusterID's constructor and does not set
                    /// PGPurchaseSourceTypeInputControl.ID first.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseSourceTypeInputControl()
                    {
                        ID = new System.Guid(0x0339a1c5, 0xcf5d, 0x4ccd, 0xb1, 0x37, 0xc9, 0x7d, 0x49, 0x40, 0x8c, 0x59);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x8de8ef98, 0x9b01, 0x4b8f, 0xba, 0x94, 0x9b, 0x0e, 0x15, 0x4f, 0x86, 0x4a);
                        }
                    }
                }
                /// <summary>
                /// Игровой аккаунт купившего
                /// </summary>
                public static class PGPurchaseUserIDInputControl
                {

                    /// <summary>
                    /// Because the field is readonly, any assignment to ID outside this static
                    /// constructor fails to compile. Changing the identifier means editing the
                    /// literal below.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseUserIDInputControl()
                    {
                        ID = new System.Guid(0xc2e43791, 0xd922, 0x4710, 0x84, 0x75, 0xc4, 0xea, 0x0b, 0x16, 0x05, 0xc7);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x7b951d8e, 0xc63d, 0x4b9e, 0x89, 0x0b, 0xac, 0xd3, 0x63, 0x05, 0xa2, 0x05);
                        }
                    }
                }
                /// <summary>
                /// Примечание
                /// </summary>
                public static class PGPurchaseRemarkInputControl
                {

                    /// <summary>
                    /// Same shape as the other controls: one ID field plus one nested ClusterID.
                    /// Neither value depends on any other value in this file.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseRemarkInputControl()
                    {
                        ID = new System.Guid(0x019ceaeb, 0x1191, 0x4ada, 0xb9, 0xf3, 0xbd, 0xf6, 0xe8, 0xed, 0x5b, 0xb6);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x21e32841, 0x8834, 0x4728, 0xae, 0x27, 0xf9, 0x2c, 0x52, 0x45, 0x1d, 0xc8);
                        }
                    }
                }
                /// <summary>
                /// Номер использованного промо-кода
                /// </summary>
                public static class PGPurchasePromoCodeIDInputControl
                {

                    /// <summary>
                    /// The ID identifies the control, not a promo code. No promo code values are
                    /// stored in this class.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchasePromoCodeIDInputControl()
                    {
                        ID = new System.Guid(0xae6447c9, 0xbde6, 0x4f03, 0xba, 0x38, 0xe8, 0xd4, 0xb0, 0x85, 0x00, 0x33);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x132a7898, 0x16e5, 0x4a81, 0x9e, 0x30, 0x1f, 0xd0, 0x83, 0x75, 0x59, 0x24);
                        }
                    }
                }
                /// <summary>
                /// Дата окончания подписки
                /// </summary>
                public static class PGPurchaseEndDateInputControl
                {

                    /// <summary>
                    /// Among the date controls (client and server last update, purchase date, and
                    /// this one), every ID and ClusterID.ID is a different Guid.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseEndDateInputControl()
                    {
                        ID = new System.Guid(0xc74983da, 0x8590, 0x435c, 0xb3, 0xd2, 0xcd, 0x0b, 0x21, 0x7a, 0x50, 0xc0);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x5067b836, 0x5281, 0x4283, 0xa3, 0x21, 0x21, 0x79, 0xa9, 0x55, 0x37, 0xb9);
                        }
                    }
                }
                /// <summary>
                /// Идентификатор контента к которому относятся покупки
                /// </summary>
                public static class PGPurchaseContentIDInputControl
                {

                    /// <summary>
                    /// This is the last control under MainStep. Giving any control a value already
                    /// used elsewhere here would make two paths return the same Guid.
                    /// </summary>
                    public readonly static System.Guid ID;
                    static PGPurchaseContentIDInputControl()
                    {
                        ID = new System.Guid(0x6d2a1d8c, 0x4baf, 0x4b61, 0xb5, 0x1e, 0xdc, 0x73, 0xcd, 0xa4, 0x34, 0x4d);
                    }
                    public static class ClusterID
                    {
                        public readonly static System.Guid ID;
                        static ClusterID()
                        {
                            ID = new System.Guid(0x27e45023, 0x702a, 0x45a7, 0xac, 0xe3, 0xd2, 0x97, 0x0d, 0x2d, 0x9f, 0x28);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Покупка
        /// </summary>
        public static class PurchaseID
        {
            /// <summary>
            /// PurchaseID sits beside Form rather than inside MainStep. It is the only class in
            /// this file that pairs its Guid with a Name.
            /// </summary>
            public readonly static System.Guid ID;
            /// <summary>
            /// Name is a string literal equal to the class name. Renaming the class leaves this
            /// text as it is, so the two can drift apart.
            /// </summary>
            public readonly static string Name;
            static PurchaseID()
            {
                // ID and Name are set in the same constructor, so the first access to either one
                // makes both ready.
                ID = new System.Guid(0x095724f7, 0x4153, 0x4311, 0xb9, 0x07, 0x01, 0x98, 0x2d, 0xf8, 0xc8, 0x00);
                Name = "PurchaseID";
            }
        }
    }
}
