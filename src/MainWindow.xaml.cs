/*
 * Fills a weekly report spreadsheet template from the window's fields and saves it as both Excel
 * and PDF. When the window loads, the template is read into the shared static workbook. Picking a
 * start date fills dates and the five day labels with consecutive days. Saving writes the name,
 * position, day labels and entries into fixed cells of the first sheet, saves both files into the
 * Weekly Reports folder and then opens the PDF. The file name takes its date from dates[4], which
 * is set only when a start date is picked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Spire.Xls;
using System.IO;
namespace Weekly_Report_Generator_2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    
    public partial class MainWindow : Window
    {
        
        /// <summary>
        /// One workbook is reused for every save, so each save writes over the same cells of the
        /// loaded template.
        /// </summary>
        public static Workbook book = new Workbook();
        public static string name;
        /// <summary>
        /// Index 0 holds the picked start date and index i holds the date i days later, through
        /// index 4.
        /// </summary>
        public static string[]dates = new string[5];

        public MainWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The caller must make sure the picker has a date, since SelectedDate.Value is read
        /// without a check.
        /// </summary>
        private string AddDays(int day, DatePicker datePicker)
        {
            DateTime selectedDate = datePicker.SelectedDate.Value;

            selectedDate = selectedDate.AddDays(day);
            return selectedDate.ToString("MMM. dd, yyyy");
        }
            

        /// <summary>
        /// Only the daily entries and the two other note boxes are cleared; the name, position and
        /// day labels stay.
        /// </summary>
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            MonTextBox.Clear();
            TuesTextBox.Clear();
            WedTextBox.Clear();
            ThursTextBox.Clear();
            FriTextBox.Clear();
            TWeekTextBox.Clear();
            NTextBox.Clear();
        }

        private void Main_Loaded(object sender, RoutedEventArgs e)
        {
            string directoryPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Weekly Reports");
            // CreateDirectory does nothing if the folder already exists, so the later save always
            // has a folder to write to.
            Directory.CreateDirectory(directoryPath);
            string filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Weekly Report Template.xlsx");
            book.LoadFromFile(filePath);
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            Worksheet sheet = book.Worksheets[0];
            sheet.Name = "Weekly Report";

            // Only the text before the first space in the name box is used, followed by the label
            // of the last day.
            name = "WeeklyReport - "+ NameTextBox.Text.Split(' ')[0]+" "+dates[4];
            sheet.Range["B4"].Text = NameTextBox.Text;
            sheet.Range["B5"].Text = PosTextBox.Text;
            sheet.Range["B6"].Text = MonTextBlock.Text;
            sheet.Range["B7"].Text = FriTextBlock.Text;
            sheet.Range["A10"].Text = TWeekTextBox.Text;

            sheet.Range["A13"].Text = MonTextBlock.Text;
            sheet.Range["A14"].Text = TuesTextBlock.Text;
            sheet.Range["A15"].Text = WedTextBlock.Text;
            sheet.Range["A16"].Text = ThursTextBlock.Text;
            sheet.Range["A17"].Text = FriTextBlock.Text;

            sheet.Range["B13"].Text = MonTextBox.Text;
            sheet.Range["B14"].Text = TuesTextBox.Text;
            sheet.Range["B15"].Text = WedTextBox.Text;
            sheet.Range["B16"].Text = ThursTextBox.Text;
            sheet.Range["B17"].Text = FriTextBox.Text;

             sheet.Range["A20"].Text = NTextBox.Text;
            // The trailing separator lets the file name be joined by plain string concatenation.
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Weekly Reports\\");
            try
            {
                book.SaveToFile(path + name + ".xlsx", ExcelVersion.Version2016);
                book.SaveToFile(path + name + ".pdf", FileFormat.PDF);
            }
            catch (IOException ex)
            {
                // A report still open in another program, such as the PDF viewer that the last save
                // opened, can't be written over; the entries stay so the save can be tried again.
                MessageBox.Show("The report could not be saved: " + ex.Message);
                return;
            }

            MessageBox.Show("All files saved in: " + path);
            System.Diagnostics.Process.Start(path + name + ".pdf");
        }

        private void StartDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the picker raises this event with no date; returning keeps the previous
            // labels.
            if (!StartDatePicker.SelectedDate.HasValue)
            {
                return;
            }
            dates[0] = StartDatePicker.SelectedDate.Value.ToString("MMM. dd, yyyy");
            for (int i = 1; i < 5; i++)
            {
                dates[i] = AddDays(i, StartDatePicker);
             }
            MonTextBlock.Text = dates[0];
            TuesTextBlock.Text = dates[1];
            WedTextBlock.Text = dates[2];
            ThursTextBlock.Text = dates[3];
            FriTextBlock.Text = dates[4];
        }

        
    }
}
