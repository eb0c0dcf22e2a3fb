/*
 * Builds, each time the ThisCalc control loads, a per-room summary table from the items in
 * context.rL1.collection and shows it in two grids. Every distinct room name becomes a column
 * between CATEGORY and TOTAL. For each listed item property the handler appends two label rows,
 * then per-room QUANTITY and VOLUME sums read by reflection, then four closing rows whose last two
 * carry those sums added across rooms. The table and a copy of it are registered with a
 * MemberHelper from the application kernel under "result" and "debug", and each grid takes its
 * source from there by that name.
 */
namespace RENTERIX.PL.Views
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using JALVORO.PL.Views;
    using TCADCATCOM.PL.Models.DebugM;

    public partial class CalculateItemsView : BaseView
    {
        public CalculateItemsView()
        {
            InitializeComponent();
            // Every Loaded event runs the whole build again.
            ThisCalc.Loaded += ThisCalc_Loaded;
        }

        private void ThisCalc_Loaded(object sender, RoutedEventArgs e)
        {
            // Room names are sorted as text, so rooms "2" and "10" give the column order ROOM 10,
            // ROOM 2.
            List<string> rows = this.getRooms(this.context.rL1.collection).OrderBy(x => x).ToList();
            DataTable dtF = new DataTable();
            dtF.TableName = "XLS";
            dtF.Columns.Add(new DataColumn("CATEGORY") { AllowDBNull = true });
            foreach (var item in rows)
            {
                // The per-room cells are written later under this same name, "ROOM " plus the room
                // name, so the two spellings must stay equal.
                dtF.Columns.Add(new DataColumn($"ROOM {item}"));
            }

            // Apart from the first entry, each name is read by reflection as a property of the
            // collection items, and with the suffix _VOLUME for volumes; a name with no such
            // property adds nothing to the sums.
            List<string> stablesCols = new List<string>
            {
                "See Target Parametr",
                "Material Name",
                "Mark Name",
                "Catalog Code",
                "MAT Length",
                "MAT Width",
                "MAT Height",
                "MAT Area",
                "MAT Volume",
                "Constaruction Composition Lenght",
                "Catalog Price",
                "Contractor Service Lenght",
                "Contractor Volume",
                "TDL Lenght",
                "TDK Estimate",
                "TSN Estimate",
                "TDK Norms",
                "TDK Luberstvo",
                "TSN Norms",
                "TSN Luberstvo",
                "TSN Mechanisms",
            };

            // These four template rows are never added to the table themselves: 0 and 1 hold the
            // section labels, and 2 and 3 hold the QUANTITY and VOLUME totals.
            List<DataRow> troca = new List<DataRow>();
            var coll = this.context.rL1.collection;

            // TOTAL is added after the room columns, so it is the last column; the per-room rows
            // leave it empty.
            dtF.Columns.Add("TOTAL");

            troca.Add(dtF.NewRow());
            troca.Add(dtF.NewRow());
            troca.Add(dtF.NewRow());
            troca.Add(dtF.NewRow());

            foreach (string stable in stablesCols)
            {
                // The first entry makes no section; it only sets the labels of templates 2 and 3.
                if (stable == "See Target Parametr")
                {
                    troca[2]["CATEGORY"] = "QUANTITY";
                    troca[3]["CATEGORY"] = "VOLUME";
                    continue;
                }

                troca[0]["CATEGORY"] = stable;
                troca[1]["CATEGORY"] = "TARGET PARAMETR VALUES";
                // Adding ItemArray puts a new row holding the template's current values into the
                // table, so one template serves every section.
                dtF.Rows.Add(troca[0].ItemArray);
                dtF.Rows.Add(troca[1].ItemArray);
                // dRt collects the quantities and dRt1 the volumes, one cell per room.
                DataRow dRt = dtF.NewRow();
                DataRow dRt1 = dtF.NewRow();

                foreach (var item in rows)
                {
                    double dubleQTY = 0;
                    double dubleVolume = 0;
                    // Only items in this room with a non-empty WORKS_PARAMETR_VALUE count.
                    foreach (var coll_item in coll.Where(x =>
                        !string.IsNullOrEmpty(x.WORKS_PARAMETR_VALUE)
                        && x.ROOM_NAME == item))
                    {
                        // Items with a target dimension add both a quantity and a volume, and the
                        // others add a quantity only. A value that is not a string, or text that
                        // does not parse, counts as 0. If the volume read fails, the quantity
                        // already added stays.
                        if (!string.IsNullOrEmpty(coll_item.TARGET_PARAMETR_DIMENSION))
                        {
                            try
                            {
                                string val = coll_item.GetType().GetProperty(stable).GetValue(coll_item) as string ?? "0";
                                dubleQTY += double.TryParse(val, out var i) ? i : 0;
                                string val2 = coll_item.GetType().GetProperty($"{stable}_VOLUME").GetValue(coll_item) as string ?? "0";
                                dubleVolume += double.TryParse(val2, out var i1) ? i1 : 0;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                string val = coll_item.GetType().GetProperty(stable).GetValue(coll_item) as string ?? "0";
                                dubleQTY += double.TryParse(val, out var i) ? i : 0;
                            }
                            catch
                            {
                            }
                        }
                    }

                    var tds = coll.Where(x => x.ROOM_NAME == item);
                    // Sums are rounded to three decimals, so 1.23456 becomes 1.235.
                    dRt[$"ROOM {item}"] = Math.Round(tds.Any() ? dubleQTY : 0, 3);
                    dRt1[$"ROOM {item}"] = Math.Round(tds.Any() ? dubleVolume : 0, 3);
                }

                troca[2]["CATEGORY"] = "QUANTITY";
                troca[3]["CATEGORY"] = "VOLUME";
                dRt[0] = "QUANTITY";
                dRt1[0] = "VOLUME";
                dtF.Rows.Add(dRt.ItemArray);
                dtF.Rows.Add(dRt1.ItemArray);
                // The QUANTITY and VOLUME rows just added are the last two rows of the table.
                var quantityAndVolume = dtF.Rows.Cast<DataRow>().Skip(dtF.Rows.Count - 2).Take(2).Where(x => x.ItemArray.Skip(1).Any(x => double.TryParse($"{x}", out var c))).Select(x => x.ItemArray.Skip(1).Where(x => double.TryParse($"{x}", out var c))).ToList();
                // Templates 0 and 1 are relabelled TOTAL for the closing rows, and they get their
                // section labels again at the start of the next section.
                troca[0]["CATEGORY"] = "TOTAL";
                troca[1]["CATEGORY"] = "TOTAL";
                troca[2]["CATEGORY"] = "QUANTITY";
                troca[3]["CATEGORY"] = "VOLUME";
                List<object> Maxes = new List<object>();
                // Maxes holds each room's QUANTITY value followed by its VOLUME value.
                for (int i = 0; i < (quantityAndVolume.FirstOrDefault()?.Count() ?? 0); i++)
                {
                    // Only the room cells parse, because the empty TOTAL cell formats as empty
                    // text; the values are rounded again to three decimals.
                    double outputMax = Math.Round(double.Parse($"{quantityAndVolume.First().ElementAt(i)}"), 3);
                    double outputMax2 = Math.Round(double.Parse($"{quantityAndVolume.Last().ElementAt(i)}"), 3);

                    Maxes.Add(outputMax);
                    Maxes.Add(outputMax2);
                }

                // With rooms A and B holding quantities 2 and 3 and volumes 0.5 and 1, Maxes is
                // [2, 0.5, 3, 1], so the even positions give 5 and the odd positions give 1.5.
                troca[2]["TOTAL"] = Maxes.Where((x, n) => n % 2 == 0).Sum(x => (double)x);
                troca[3]["TOTAL"] = Maxes.Where((x, n) => n % 2 == 1).Sum(x => (double)x);
                dtF.Rows.Add(troca[0].ItemArray);
                dtF.Rows.Add(troca[1].ItemArray);
                dtF.Rows.Add(troca[2].ItemArray);
                dtF.Rows.Add(troca[3].ItemArray);
            }

            // The debug copy is taken before the result table goes through columnToReadOnly, so
            // both start with the same rows.
            DataTable dtFdebug = dtF.Copy();
            MemberHelper memberHelper = RENTERIX.RVT.TCADCOMApp.Kernel.Get<MemberHelper>();
            this.columnToReadOnly(dtF.Columns);
            // The names "result" and "debug" given here are the ones getSource uses below.
            memberHelper.addTable(dtF, "result");
            memberHelper.addTable(dtFdebug, "debug");

            dtaGrdResult.ItemsSource = memberHelper.getSource("result");
            dtaGrd.ItemsSource = memberHelper.getSource("debug");
        }

        private List<string> getRooms(List<Result1M> model)
        {
            return model.Select(x => x.ROOM_NAME).Distinct().ToList();
        }

        private void columnToReadOnly(DataColumnCollection columns)
        {

        }

        private List<string> getCategoryName(List<Result1M> model) => model.Select(x => x.WORKS_PARAMETR_CATEGORY).Distinct().ToList();

        /// <summary>
        /// Headers and cells are centred and every column is 70 units wide.
        /// </summary>
        private void dtaGrdReut_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            Style headerStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            headerStyle.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center));
            headerStyle.Setters.Add(new Setter(Control.VerticalContentAlignmentProperty, VerticalAlignment.Center));
            e.Column.HeaderStyle = headerStyle;

            Style cellStyle = new Style(typeof(DataGridCell));
            cellStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center));
            cellStyle.Setters.Add(new Setter(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center));
            e.Column.CellStyle = cellStyle;

            e.Column.Width = new DataGridLength(70);
        }

        private void dtaGrdReut_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void dtaGrdResult_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void dtaGrd_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
