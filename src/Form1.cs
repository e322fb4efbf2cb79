/*
 * Keeps a history of which Explorer folder windows were open and reopens them on request. The
 * constructor prepares the data folder and XML file, copies the executable there, starts the
 * endless one-second loop in Process and fills the grid from the file. A save, manual or hourly,
 * collects the LocationURL of each shell window hosted by explorer into the shared folderList, and
 * XML appends them as one timestamped OFBM element under root and adds a grid row. Restoring
 * matches the selected row's time and date against stored snapshots and starts explorer.exe on
 * each folder. Closing hides the window to the tray; only the quit button exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SHDocVw;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using Microsoft.Win32;

namespace OFBM2
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Filled by saveFolders and emptied by XML after each write, so it holds only the folders
        /// of the snapshot being saved.
        /// </summary>
        private static List<String> folderList = new List<String>();
        /// <summary>
        /// The history file and the copied executable both live in an OFBM subfolder of the
        /// machine-wide application data folder.
        /// </summary>
        private static String dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "OFBM");
        public static String pathToXml = Path.Combine(dataFolder, "ofbm_data.xml");
        public static List<String> data;
        /// <summary>
        /// Scratch values for the snapshot LoadXML is reading; reset to empty when it finishes.
        /// </summary>
        private String time;
        private String date;
        private String folders;
        public bool close = false;
        /// <summary>
        /// Seconds left before saving is allowed again; counted down by Process only while canSave
        /// is false, then reset to 120.
        /// </summary>
        private int saveDelay = 120;
        /// <summary>
        /// Cleared after each snapshot is gathered, so saves are refused for about two minutes
        /// after a save.
        /// </summary>
        private bool canSave = true;
        /// <summary>
        /// cloneSelf copies the executable here, and autoStart registers this path, so starting
        /// with Windows runs the copy rather than the file the user launched.
        /// </summary>
        private String fullExePath = Path.Combine(dataFolder, "OFBM2.exe");
        private string softName = "OFBM2";
        /// <summary>
        /// Seconds between auto-saves, since Process adds one per second; 3600 shows as 60 on the
        /// label.
        /// </summary>
        private int timerMax = 3600;
        private int timerCurrent = 0;
        private int n = 0;
        private float version = 2.2f; 
        /// <summary>
        /// The steps run in order: the folder and file must exist before LoadXML reads them, and
        /// the checkbox is set before the loop starts.
        /// </summary>
        public Form1()
        {
            
            InitializeComponent();
           
            
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            

            if (!Directory.Exists(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
            }
            
            if (!File.Exists(pathToXml))
            {
                
                createXML();
            }
            cloneSelf();

             
            // If the stored value exists, this raises CheckedChanged and autoStart(true), which
            // finds the value present and changes nothing.
            cbAutoStart.Checked = autoStartValue();
            // Runs synchronously up to its first await, then returns so construction goes on while
            // the loop keeps ticking.
            Process();
            
            LoadXML();
        }

        /// <summary>
        /// Returns an integer from min inclusive to max exclusive, as text.
        /// </summary>
        static string generateRandom(int min, int max)
        {
            Random rand = new Random();
            return (rand.Next(min, max)).ToString();
        }

        
        

        /// <summary>
        /// Copies only when no file is there, so an existing copy is never replaced.
        /// </summary>
        public void cloneSelf()
        {
            if (!Directory.Exists(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
            }
            if (!File.Exists(fullExePath))
            {
                
                File.Copy(typeof(Form1).Assembly.Location, fullExePath);
            }
            
             
        }

       

        

        /// <summary>
        /// Writes a UTF-8 document holding only an empty root element, which XML appends to and
        /// LoadXML reads; when LoadXML calls it, the unreadable file is replaced by an empty
        /// history.
        /// </summary>
        public static void createXML()
        {
            XmlTextWriter write = new XmlTextWriter(pathToXml, Encoding.UTF8);
            write.WriteStartDocument();
            write.WriteStartElement("root");
            write.WriteEndElement();
            write.Close();
        }

        /// <summary>
        /// Day, month and four-digit year separated by dots; the setter discards its value.
        /// </summary>
        public string getDate 
        {
            get
            {
                   return DateTime.Now.ToString("dd.MM.yyyy");
            }
            set
            {
            }
        }
        /// <summary>
        /// 24-hour hours and minutes, so snapshots saved in the same minute on the same day share
        /// their time and date, and LoadFolder opens the folders of all of them.
        /// </summary>
        public string getTime 
        {
            get
            {
                return DateTime.Now.ToString("HH:mm");
            }
            set
            {
            }
        }

        
        /// <summary>
        /// Builds one snapshot element from folderList, appends it under the root, shows it as the
        /// top grid row and saves the file; any exception is reported in a message box.
        /// </summary>
        public void XML()
        {


            try
            {
                
                XmlDocument doc = new XmlDocument();
                doc.Load(pathToXml);
                if (doc == null) return;
                // LoadXML and LoadFolder select snapshots by this element name.
                XmlNode snapshot =  doc.CreateElement("OFBM");
                XmlAttribute time = doc.CreateAttribute("time");
                time.Value = getTime;
                snapshot.Attributes.Append(time);
                XmlAttribute date = doc.CreateAttribute("date");
                date.Value = getDate;
                snapshot.Attributes.Append(date);
                for (int i = 0; i < folderList.Count; i++)
                {
                    if (folderList.Count > 0 && folderList != null)
                    {
                        
                        XmlElement folder = doc.CreateElement("folder");
                        folder.SetAttribute("name", folderList[i]);
                        snapshot.AppendChild(folder);
                        
                    }
                        
                }
                
                doc.DocumentElement.AppendChild(snapshot);
               
                // Columns are time, date and folder count, the same order LoadXML uses.
                dataGridView1.Rows.Insert(0,time.Value, date.Value, folderList.Count.ToString());
                
                // The file is saved before the list is emptied.
                doc.Save(pathToXml);
                folderList.Clear();
               
                
            }
            catch (Exception e)
            {
                MessageBox.Show("Error saving " + e.ToString());
            }


        }

        /// <summary>
        /// Each OFBM element becomes one grid row whose third cell is the number of its folder
        /// children.
        /// </summary>
        public void LoadXML()
        {

            StringBuilder sb = new StringBuilder();
            try
            {
                
                // Only an XmlException, from a file that isn't well-formed, is caught; it
                // recreates the file.
                foreach (XElement snapshot in XElement.Load(pathToXml).Elements("OFBM"))
                {
                    int folderCount = 0;

                    sb.AppendLine(snapshot.Attribute("time").Value);
                    time = snapshot.Attribute("time").Value;
                    date = snapshot.Attribute("date").Value;
                    
                    sb.AppendLine(snapshot.Attribute("date").Value);
                    foreach (var folder in snapshot.Elements("folder"))
                    {   
                        sb.AppendLine("  " + folder.Attribute("name").Value);
                        folderCount++;

                    }
                    folders = folderCount.ToString();

                    // Inserting each row at index 0 puts the last snapshot in the file, the
                    // newest, at the top.
                    dataGridView1.Rows.Insert(0, time, date, folders);
                    folderCount = 0;
                }
                
            }
            catch(XmlException)
            {
                createXML();
            }
            folders = "";
            time = "";
            date = "";

        }



        /// <summary>
        /// Opens every folder of every snapshot whose time and date text both equal the arguments;
        /// any exception ends the restore without a message.
        /// </summary>
        public void LoadFolder(String time, String date)
        {
            try
            {
                // Casting an absent attribute to string gives null, so snapshots lacking time or
                // date just don't match.
                foreach (var folder in XElement.Load(pathToXml).Elements("OFBM").Where(el => (string)el.Attribute("time") == time).Where(el => (string)el.Attribute("date")==date).Elements("folder"))
                {
                    // The name attribute's value, with its XML escaping undone.
                    String folderUrl = folder.Attribute("name").Value;
                    openFolders(folderUrl);
                }
            }
            catch(Exception)
            {
            }

        }

        public void openFolders(String path)
        {
            try
            {
                // Stored values are explorer LocationURL strings; explorer.exe opens them as
                // folder windows.
                System.Diagnostics.Process.Start("explorer.exe", path ?? "");
                
            }
            catch (Exception)
            {
                // Shown only when starting explorer.exe throws.
                MessageBox.Show(path + " path no longer exists! Please check the path.");
            }
        }

        /// <summary>
        /// Ticks about once a second forever. timerCurrent climbs from 0 to 3600; on the next tick
        /// saveFolders runs and the counter returns to 0.
        /// </summary>
        public async void Process()
        {
            while (true)
            {

                if (timerMax > timerCurrent)
                {
                    timerCurrent += 1;
                }
                else
                {
                    saveFolders();

                    timerCurrent = 0;
                }
                // After a save, 120 ticks pass before canSave is set again.
                if (canSave==false)
                {
                    saveDelay = saveDelay - 1;
                }
                if (saveDelay <= 0)
                {
                    saveDelay = 120;
                    canSave = true;
                }
                // Integer division drops seconds: at timerCurrent 1799 the label reads 29/60.
                int minutesMax = timerMax/60;
                int minutesCurrent = timerCurrent / 60;
                txt_timer.Text = "Auto-save in: " + minutesCurrent + "/" + minutesMax;
                await Task.Delay(1000);
            }

            

        }
        /// <summary>
        /// Refuses with a message while the two-minute lockout lasts; with no Explorer folder
        /// windows open nothing is written and canSave stays true.
        /// </summary>
        public void saveFolders()
        {
            if (!canSave)
            {
                MessageBox.Show("Cannot save right now. Try again later!");
                return;
            }
            // Shell windows can be hosted by other programs, so each is filtered by the file name
            // of its host executable.
            ShellWindows shellWindows = new ShellWindows();
            int count =0;
            foreach (InternetExplorer window in shellWindows)
            {


                // Lower-casing makes the match with explorer independent of case.
                string filename = System.IO.Path.GetFileNameWithoutExtension(window.FullName).ToLower();
                if (filename.Equals("explorer"))
                {
                    count++;
                }
            }
            if (count > 0)
            {
              
                foreach (InternetExplorer window in shellWindows)
                {


                    string filename = System.IO.Path.GetFileNameWithoutExtension(window.FullName).ToLower();
                    if (filename.Equals("explorer"))
                    {
                        folderList.Add(window.LocationURL);


                    }
                }
                // Set before writing, so the lockout starts even if XML fails.
                canSave = false;
                XML();
            }


        }
        


        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        public static void showMsg(String s)
        {
            MessageBox.Show(s);
        }

        /// <summary>
        /// With the close option on, every explorer process is killed and the shell restarted,
        /// closing open folder windows, before the selected snapshot is reopened.
        /// </summary>
        private void btn_restore_Click(object sender, EventArgs e)
        {
            
            if (close == true)
            {
                   
                try
                {
                    foreach (System.Diagnostics.Process procExp in System.Diagnostics.Process.GetProcesses())
                    {
                        try
                        {
                            foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcessesByName("explorer"))
                            {
                                p.Kill();
                            }

                        }
                        catch{}
                    }
                    // Starts the shell by full path under the Windows directory.
                    System.Diagnostics.Process.Start(Path.Combine(Environment.GetEnvironmentVariable("windir"), "explorer.exe"));

                }
                catch
                {


                }
                
    
           }
           try
           {
                    String timeS, dateS;

                    int i = 0;
                    // CurrentRow is null with no row selected, and the grid's empty new row has
                    // null cells; both throw NullReferenceException, caught below.
                    i = dataGridView1.CurrentRow.Index;
                    timeS = dataGridView1[0, i].Value.ToString();
                    dateS = dataGridView1[1, i].Value.ToString();
                    dataGridView1[2, i].Value.ToString();
                    LoadFolder(timeS,dateS);
           }
           catch(NullReferenceException)
           {


           }
            

        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            
            saveFolders();
            
            


        }

        private void btn_info_Click(object sender, EventArgs e)
        {
            MessageBox.Show(" Software: Open Folder Backup Manager \n Written by Jane Roe \n Version: "+version +" \n Contact e-mail: contact@studio.example "
                ,"Information");
        }

        private void tb_timer_TextChanged(object sender, EventArgs e)
        {

        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "http://studio.example/ofbm.html");
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only Application.Exit, from the quit button, closes the form; any other reason, such as
        /// the title-bar close button, hides it to the tray and cancels the close.
        /// </summary>
        private void Form1_Closing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.ApplicationExitCall)
            {
                return;
            }
            hide_soft();
            e.Cancel = true;

        }

        /// <summary>
        /// Double-clicking the tray icon undoes this.
        /// </summary>
        public void hide_soft()
        {

            this.Hide();
            notifyIcon1.Visible = true;
            notifyIcon1.ShowBalloonTip(1000, "Open Folder Backup Manager", "Click here to view your folder backups", ToolTipIcon.Info);
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hides right after the first show, so the program starts in the tray.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            hide_soft();
        }

        private void cb_closeCurrent_CheckedChanged(object sender, EventArgs e)
        {
            // Flipping stays in step with the box because both start unchecked and each change
            // fires once.
            close = !close;
        }

        private void txt_timer_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The icon is hidden before exiting so it leaves the tray; Application.Exit then passes
        /// Form1_Closing with ApplicationExitCall.
        /// </summary>
        private void btn_quit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to quit OFBM?","Confirm quit",MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
            {
                this.Hide();
                notifyIcon1.Visible = false;
                Application.Exit();
            }
            
        }
        /// <summary>
        /// True only when a value named softName exists under the current user's Run key; its
        /// content isn't checked. Errors go to the console and give false.
        /// </summary>
        bool autoStartValue()
        {
            // Opens or creates the key for writing; closed in the finally block, while reading
            // uses a second read-only handle.
            RegistryKey rkApp = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", RegistryKeyPermissionCheck.ReadWriteSubTree);

            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
                {
                    if (rk != null)
                    {
                    
                        if (rk.GetValue(softName) == null)
                        {
                            return false;
                    
                        }
                        else
                        {
                            return true;
                        }
                    
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0}", ex.ToString());

            }
            finally
            {
                rkApp.Close();
            }

             
            return false;
        }

        /// <summary>
        /// Adds the value pointing at fullExePath only when absent and isActive, deletes it only
        /// when present and not isActive; otherwise nothing changes, so an existing value keeps
        /// whatever path it has.
        /// </summary>
        public void autoStart(bool isActive)
        {
            RegistryKey rkApp = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", RegistryKeyPermissionCheck.ReadWriteSubTree);

            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                {
                    if(rk != null)
                    {
                        if (rk.GetValue(softName) == null)
                        {
                            if (isActive == true)
                            {
                                rkApp.SetValue(softName, fullExePath, RegistryValueKind.String);
                                

                            }
                            
                        }

                        else
                        {
                            if (isActive == false)
                            {
                                rkApp.DeleteValue(softName);
                                

                            }

                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine("{0}", ex.ToString());

            }
            rkApp.Close();
        }

        /// <summary>
        /// Reverses hide_soft, putting the window back on screen and in the taskbar.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
            this.Show();
            WindowState = System.Windows.Forms.FormWindowState.Normal;
            notifyIcon1.Visible = false;
            ShowInTaskbar = true;

        }

        private void btnWeb_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "http://studio.example");
        }

        private void cbAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAutoStart.Checked == true)
            {
                autoStart(true);

            }
            else
            {
                autoStart(false);
            }
        }
    }
}
