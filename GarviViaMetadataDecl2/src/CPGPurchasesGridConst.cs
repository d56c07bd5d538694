/*
 * Holds Guid identifiers for a purchases tree grid: the grid itself, its columns, a
 * MainDataTemplate and a MainDataGroup. The same column names recur at three levels, directly
 * under TreeGrid, inside MainDataTemplate and inside MainDataGroup. Each occurrence is a separate
 * class with its own field, so a reference must give the full path. Some columns directly under
 * TreeGrid also have a system variant, and the template adds a sort template holding one more
 * PurchaseDateColumn.
 */
namespace GarviViaMetadataDecl2 {
    using System;

    public static class CPGPurchasesGridConst {
        /// <summary>
        /// This is the outermost ID, and the nested classes do not derive theirs from it, since
        /// each one is an independent literal.
        /// </summary>
        public static Guid ID = new Guid("{FC0B9958-1087-4D49-B359-AB4836DE420E}");
        
        public static class TreeGrid {
            /// <summary>
            /// Each nested static class has its own type initializer, so reading TreeGrid.ID parses
            /// only this literal and not the GUIDs of the column classes inside it.
            /// </summary>
            public static Guid ID = new Guid("{A6F3C906-C688-42DB-A5ED-A6EBD35606C7}");
            
            public static class PurchaseDateSystemColumn {
                /// <summary>
                /// This is the system counterpart of the plain PurchaseDateColumn declared later in
                /// TreeGrid, and the two are distinct classes with different values.
                /// </summary>
                public static Guid ID = new Guid("{1660A634-F7FD-4FA5-93D2-0654D14AD645}");
            }

            public static class SystemStorePurchaseIDLastCheckDateColumn {
                /// <summary>
                /// Here System is a prefix, while other system columns such as
                /// PurchaseDateSystemColumn carry it as a suffix, so a search for one spelling
                /// misses the other.
                /// </summary>
                public static Guid ID = new Guid("{88EB4086-886C-4C9E-B45C-0B9CC9CEAB3F}");
            }

            public static class StorePurchaseIDColumn {
                /// <summary>
                /// This differs from MainDataTemplate.StorePurchaseIDColumn and
                /// MainDataGroup.StorePurchaseIDColumn, because each of the three classes has its
                /// own field and value.
                /// </summary>
                public static Guid ID = new Guid("{4E36E289-2F26-410B-9AAC-2A460BEAFCD6}");
            }

            public static class GameTimeSystemColumn {
                public static Guid ID = new Guid("{6300457F-2F77-4DFB-AAB4-2C1FA5596178}");
            }

            public static class RemarkColumn {
                public static Guid ID = new Guid("{26B8304A-B2D1-4AB9-8DA2-1A99A3F03EBA}");
            }

            public static class MainDataTemplate {
                /// <summary>
                /// Declares one column class for each of twenty names, plus a sort template, and
                /// MainDataGroup below declares the same twenty names with fields of its own.
                /// </summary>
                public static Guid ID = new Guid("{89DF74B9-7E64-4535-BD79-2DD965EFB0E6}");
                
                public static class PurchaseDateColumn {
                    public static Guid ID = new Guid("{72F735FB-9FDC-48CA-8D0B-0E1AA31CE84B}");
                }

                public static class EndDateColumn {
                    /// <summary>
                    /// EndDateSystemColumn exists only directly under TreeGrid, and the template
                    /// keeps just this plain form.
                    /// </summary>
                    public static Guid ID = new Guid("{9305AB32-F866-45B9-8920-2383DCE533D4}");
                }

                public static class SourceTypeColumn {
                    public static Guid ID = new Guid("{1DD4AA3A-5300-4613-92F9-47F0C6844E88}");
                }

                public static class GameTimeColumn {
                    public static Guid ID = new Guid("{6AFE4FAA-B69B-4633-993D-445E1CCC13FD}");
                }

                public static class ByPurchaseDateSortTemplate {
                    /// <summary>
                    /// This is the only nested container inside the template, and its
                    /// PurchaseDateColumn is a fourth class of that name in this file, besides
                    /// those under TreeGrid, MainDataTemplate and MainDataGroup.
                    /// </summary>
                    public static Guid ID = new Guid("{82D1CE4D-559F-4BA9-B750-43A0D2462FF1}");
                    
                    public static class PurchaseDateColumn {
                        /// <summary>
                        /// It is reached as
                        /// TreeGrid.MainDataTemplate.ByPurchaseDateSortTemplate.PurchaseDateColumn.ID,
                        /// and stopping one level higher, at MainDataTemplate.PurchaseDateColumn,
                        /// reads a different value.
                        /// </summary>
                        public static Guid ID = new Guid("{F12CC8E2-8D2B-4F73-B642-92CC4BF993BF}");
                    }
                }

                public static class SumColumn {
                    public static Guid ID = new Guid("{22B3490B-5164-404C-8A4C-51F2BC80D005}");
                }

                public static class IsConsumedColumn {
                    public static Guid ID = new Guid("{B04F7EC4-1921-4E53-A42B-2F8664225715}");
                }

                public static class ClientLastUpdateDateColumn {
                    public static Guid ID = new Guid("{473C8103-8417-4FB4-9504-30445125CD70}");
                }

                public static class RemarkColumn {
                    public static Guid ID = new Guid("{32640828-730F-4472-BB1B-3B8695ED4687}");
                }

                public static class StorePurchaseIDConfirmDateColumn {
                    /// <summary>
                    /// This is the plain confirm-date column, and although TreeGrid also has
                    /// SystemStorePurchaseIDConfirmDateColumn, the template has no system version.
                    /// </summary>
                    public static Guid ID = new Guid("{266CBFEA-5C6F-4152-A238-361F8D83867B}");
                }

                public static class PromoCodeColumn {
                    public static Guid ID = new Guid("{AE9D1047-7B27-4D19-A4D1-A754CCEC6C3B}");
                }

                public static class FunctionalityTypeColumn {
                    public static Guid ID = new Guid("{C59B90DD-EAE3-400B-8E01-7A50FBF31ABC}");
                }

                public static class StoreProductColumn {
                    public static Guid ID = new Guid("{F7C71CA7-642D-4D8A-831B-D15C2AECDA64}");
                }

                public static class StorePurchaseIDLastCheckDateColumn {
                    public static Guid ID = new Guid("{844EBF9F-8A32-4EB0-B9A8-BAC02A110957}");
                }

                public static class InternalCurrencyPriceColumn {
                    /// <summary>
                    /// The template and the group each have an InternalCurrencyPriceColumn, but
                    /// TreeGrid has InternalCurrencySumColumn in its place, so this name does not
                    /// resolve directly under TreeGrid.
                    /// </summary>
                    public static Guid ID = new Guid("{3AA07D24-8AC2-4234-A315-75FEEBA3959E}");
                }

                public static class ContentColumn {
                    public static Guid ID = new Guid("{5CE71F21-73F5-4F89-86E2-CA5D9A6A45E0}");
                }

                public static class InternalCurrencyVersionColumn {
                    public static Guid ID = new Guid("{BB2707E0-13EF-4F89-8436-70AF1364C035}");
                }

                public static class StorePurchaseIDColumn {
                    /// <summary>
                    /// This literal uses lower-case hex while most of its neighbours use upper
                    /// case, but Guid parsing ignores case, so the casing never changes the parsed
                    /// value or how it compares.
                    /// </summary>
                    public static Guid ID = new Guid("{dcb30d14-d761-495a-96be-e4e6c4360b1c}");
                }

                public static class ServerLastUpdateDateColumn {
                    public static Guid ID = new Guid("{ADFAD925-1895-48A3-8D8C-ED05A159E751}");
                }

                public static class IsActiveColumn {
                    public static Guid ID = new Guid("{7deafcd0-b00f-4764-a715-e00bc61c41de}");
                }

                public static class ContentItemIDColumn {
                    public static Guid ID = new Guid("{084BD5C1-15FA-4395-8352-F29159136B67}");
                }
            }

            public static class MainDataGroup {
                /// <summary>
                /// Repeats MainDataTemplate's column names but not its sort template, so there is
                /// no ByPurchaseDateSortTemplate class here.
                /// </summary>
                public static Guid ID = new Guid("{D071FDA1-78FB-4255-BD64-501F68A73CCE}");

                public static class IsConsumedColumn {
                    /// <summary>
                    /// It shares its name with the template's IsConsumedColumn and with TreeGrid's
                    /// own, and only the enclosing MainDataGroup sets this reference apart.
                    /// </summary>
                    public static Guid ID = new Guid("{b7cc6569-bad9-4881-b9be-191337798a43}");
                }

                public static class PurchaseDateColumn {
                    public static Guid ID = new Guid("{7F1BBEA8-BB56-4617-9CF4-147D3AA53CF7}");
                }

                public static class ServerLastUpdateDateColumn {
                    public static Guid ID = new Guid("{9358469c-4d69-4817-8220-222c323fc8ad}");
                }

                public static class SumColumn {
                    public static Guid ID = new Guid("{8DCB1D44-16FA-45A2-B4A6-27F08F0EC53D}");
                }

                public static class RemarkColumn {
                    public static Guid ID = new Guid("{BBBCFECA-4531-4AD2-96F2-2760326CD847}");
                }

                public static class ContentItemIDColumn {
                    public static Guid ID = new Guid("{d223b419-7a1f-4b29-acba-2306ced7962c}");
                }

                public static class PromoCodeColumn {
                    public static Guid ID = new Guid("{4D1F6B14-1064-468D-8DCC-5C93FB56AE49}");
                }

                public static class ClientLastUpdateDateColumn {
                    public static Guid ID = new Guid("{4043dd1c-8df8-4925-92d7-4d4c36bd30de}");
                }

                public static class FunctionalityTypeColumn {
                    public static Guid ID = new Guid("{3E7977CE-C518-49BD-8346-530D31ED0731}");
                }

                public static class StorePurchaseIDLastCheckDateColumn {
                    public static Guid ID = new Guid("{2A664776-C0F0-41B9-9131-3AF7D20DAAB9}");
                }

                public static class InternalCurrencyPriceColumn {
                    public static Guid ID = new Guid("{1ad78bdd-f991-45e8-ac90-48e74084c6ab}");
                }

                public static class SourceTypeColumn {
                    public static Guid ID = new Guid("{73D75969-9A77-4891-93CA-A2410FE80BD1}");
                }

                public static class GameTimeColumn {
                    public static Guid ID = new Guid("{e2f6d4d8-4a7b-44b2-bc3c-9f738fa1bb49}");
                }

                public static class StorePurchaseIDColumn {
                    public static Guid ID = new Guid("{783FFACF-2973-4F90-8EBB-B78344AF3D5A}");
                }

                public static class StoreProductColumn {
                    public static Guid ID = new Guid("{FDFA0476-8E09-4FE3-AEF1-ABE66A243377}");
                }

                public static class EndDateColumn {
                    public static Guid ID = new Guid("{52C77FBA-E721-4348-91DC-86EC0ADEE325}");
                }

                public static class StorePurchaseIDConfirmDateColumn {
                    public static Guid ID = new Guid("{8f57299b-7044-4178-abe7-60a2f60a30c1}");
                }

                public static class ContentColumn {
                    public static Guid ID = new Guid("{5fae3228-82c7-4e9a-a0bf-7bf03be1d794}");
                }

                public static class IsActiveColumn {
                    public static Guid ID = new Guid("{FE31F624-33C5-4665-8D88-FE515651C319}");
                }

                public static class InternalCurrencyVersionColumn {
                    public static Guid ID = new Guid("{43C1E55B-472B-4E18-803E-EDEE0E62C2F6}");
                }
            }

            public static class ClientLastUpdateDateSystemColumn {
                /// <summary>
                /// This is the system variant of ClientLastUpdateDateColumn, which is declared
                /// separately further down in TreeGrid.
                /// </summary>
                public static Guid ID = new Guid("{12698EBA-28B7-4570-8878-413023F47E00}");
            }

            public static class StoreProductColumn {
                public static Guid ID = new Guid("{2dac1f1f-93ba-4bf9-ba54-2f396a89c9ee}");
            }

            public static class PromoCodeColumn {
                /// <summary>
                /// This is the promo code column at grid level, and the template and group each
                /// declare their own PromoCodeColumn class.
                /// </summary>
                public static Guid ID = new Guid("{F143B754-AECD-4E46-897F-4B40B5813594}");
            }

            public static class PurchaseDateColumn {
                public static Guid ID = new Guid("{1fec4626-007f-478d-95e8-5ca995b65f6a}");
            }

            public static class ServerLastUpdateDateColumn {
                public static Guid ID = new Guid("{7E0A3A57-E219-4A62-A2FA-39DD54AFC0F6}");
            }

            public static class EndDateColumn {
                public static Guid ID = new Guid("{B067E323-FB14-4081-9503-45701912B0D9}");
            }

            public static class StorePurchaseIDConfirmDateColumn {
                public static Guid ID = new Guid("{5f9c77b5-c8d5-486a-9fb9-316d42dcbccd}");
            }

            public static class InternalCurrencySumColumn {
                /// <summary>
                /// This class appears only directly under TreeGrid, and neither container declares
                /// an InternalCurrencySumColumn.
                /// </summary>
                public static Guid ID = new Guid("{cde9ab54-e397-4652-9080-36de18b55932}");
            }

            public static class SourceTypeColumn {
                public static Guid ID = new Guid("{E9D8FE7D-01CE-422D-92F2-BA16768C31E5}");
            }

            public static class IsConsumedColumn {
                public static Guid ID = new Guid("{195b47f8-238c-46aa-87fc-93c087bf8b12}");
            }

            public static class ServerLastUpdateDateSystemColumn {
                /// <summary>
                /// It pairs with ServerLastUpdateDateColumn above, and both sit directly under
                /// TreeGrid with different values.
                /// </summary>
                public static Guid ID = new Guid("{89C08B9A-DEDF-4F53-BA4C-B0642C9628F8}");
            }

            public static class ClientLastUpdateDateColumn {
                public static Guid ID = new Guid("{2E90910B-0565-4E0A-B662-82BEA5BEDF75}");
            }

            public static class SumColumn {
                public static Guid ID = new Guid("{AA4C5BE2-D057-4511-BD93-C2F2D337038B}");
            }

            public static class IsActiveColumn {
                public static Guid ID = new Guid("{ac153773-5d17-43ec-97c2-c0bb5d867d70}");
            }

            public static class UserIDSystemColumn {
                /// <summary>
                /// It has no plain UserIDColumn counterpart anywhere in this file and exists only
                /// as a system column of TreeGrid.
                /// </summary>
                public static Guid ID = new Guid("{15235F29-171F-4197-8458-8BC0E33A0D41}");
            }

            public static class EndDateSystemColumn {
                public static Guid ID = new Guid("{528f3987-5dee-4e88-a93a-9d7c96e03a82}");
            }

            public static class SystemStorePurchaseIDConfirmDateColumn {
                /// <summary>
                /// It uses a System prefix like SystemStorePurchaseIDLastCheckDateColumn, while
                /// StorePurchaseIDConfirmDateColumn elsewhere in TreeGrid is the plain form with a
                /// different value.
                /// </summary>
                public static Guid ID = new Guid("{cad8d68e-ce43-4fd7-96b0-be185e669083}");
            }

            public static class StorePurchaseIDLastCheckDateColumn {
                public static Guid ID = new Guid("{5b2b4741-6de5-4bf9-ab91-8d518ce6f541}");
            }

            public static class ContentItemIDColumn {
                public static Guid ID = new Guid("{18eaa788-64f3-447b-8df2-9291a5cd8f09}");
            }

            public static class InternalCurrencyVersionColumn {
                public static Guid ID = new Guid("{a5041d7c-090b-47c7-a2e3-b6172e26c8c8}");
            }

            public static class FunctionalityTypeColumn {
                public static Guid ID = new Guid("{db119b3b-e31d-49fe-a5ae-e366c48ff3d7}");
            }

            public static class GameTimeColumn {
                /// <summary>
                /// GameTimeSystemColumn near the top of TreeGrid is the system counterpart of this
                /// class, and each has its own value.
                /// </summary>
                public static Guid ID = new Guid("{435BD796-8449-42A8-94B2-DEC64B874116}");
            }

            public static class ContentColumn {
                /// <summary>
                /// This is the last of the twenty plain columns declared directly under TreeGrid,
                /// not counting the eight classes with System in their names.
                /// </summary>
                public static Guid ID = new Guid("{774dc376-ee45-46f8-ad7f-dc0c8627dc7f}");
            }
        }
    }
}
