/*
 * Draws hour, minute and second hands as lines on a transparent picture box laid over the caller's
 * picture box, using the time from CyvaVik.Members.GetServerTime. Start fills the point list pX
 * from pp, attaches the overlay, hooks its Paint event and starts a one-second timer. Each tick
 * refreshes dtNow and repaints. Painting recomputes the hand end points into the shared m_ fields,
 * then scales them from the 500 by 300 design space to the size saved in w and h.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace Pelmevia.Utility
{
    /// <summary>
    /// Draws analog clock hands showing the server time over a picture box.
    /// </summary>
    public class WtClockenizer
    {
        //constants
        private const int pox = 419;
        private const int poy = 142;
        private const int width = 500;
        private const int height = 300;
        private const int dox = 0;
        private const int doy = 0;

        private DateTime dtNow = CyvaVik.Members.GetServerTime();
        private PictureBox m_Panel = new PictureBox();

        /// <summary>
        /// Sixty x,y pairs in the 500 by 300 design space, one per minute or second position,
        /// indexed 0 to 59; the first and last pairs are equal.
        /// </summary>
        private int[] pp = new int[]{409,118,  412,117,  414,117,  418,117,  421,117, 425,119,  429,120,  432,121,  434,123,  437,125,  440,127,
                  
            441,129,  444,130,  446,134,  447,137,  449,141,  450,144,  451,146,  451,148,  449,152,  449,155,  448,157,  447,159,  446,161,  444,164,  443,166,

            440,167,  439,168,  437,169,  433,170,  430,171,  428,171,  425,171,  422,171,  419,168,  415,165,  411,164,  408,162, 
            405,161,  402,159,  399,156,  397,154,  395,151,  393,149,  390,145,  390,142,  390,140,  390,138,  392,137,  393,135,  394,130,  394,128,  394,126,

            396,126,  397,125,  398,122,  400,120,  402,118,  404,118,  409,118};

        private List<Point> pX = new List<Point>();

        /// <summary>
        /// Starts Clockenizer
        /// </summary>
        /// <param name="p"></param>
        public void Start(PictureBox p)
        {
            // This guard stops a second call from appending another 60 points to pX or adding a
            // second overlay and timer.
            if (m_bAttached == true)
            {
                return;
            }

            // Stepping by two pairs each x with the y that follows it, so the 120 values give
            // exactly 60 points.
            for (int i = 0; i < pp.Length - 1; i+=2)
            {
                pX.Add(new Point(pp[i], pp[i+1]));
            }

            // The box size is captured only here, so resizing the box later changes neither the
            // overlay nor the scaling.
            w = p.Width;
            h = p.Height;
            m_Panel.Location = new Point(0, 0);
            m_Panel.Size = new Size(p.Width, p.Height);
            m_Panel.BackColor = Color.Transparent;
            m_Panel.Paint += new PaintEventHandler(m_Panel_Paint);
            p.Controls.Add(m_Panel);


            Timer t = new Timer();
            t.Enabled = true;
            t.Interval = 1000;
            t.Tick += new EventHandler(t_Tick);
            m_bAttached = true;

        }

        private void t_Tick(object sender, EventArgs e)
        {
            Timer t = (Timer)sender;

            // The timer is stopped while the server time is fetched and the overlay repainted,
            // then re-enabled, so the next one-second interval starts only after this refresh.
            t.Enabled = false;
            dtNow = CyvaVik.Members.GetServerTime();
            m_Panel.Refresh();
            t.Enabled = true;
        }

        private void m_Panel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            OnPaint(g);
        }



        private bool m_bAttached;
        private int m_phx;      //hour hand end
        private int m_phy;             
        private int m_ophx;     //hour hand start
        private int m_ophy;
        private int m_pmx;      //minute hand end
        private int m_pmy;
        private int m_opmx;     //minute hand start
        private int m_opmy;
        private int m_psx;      //second hand end
        private int m_psy;
        private int m_opsx;     //second hand start
        private int m_opsy;
        /// <summary>
        /// Width and height of the picture box captured by Start, which TransformAndDrawLine uses
        /// as the scaling targets.
        /// </summary>
        private int w;
        private int h;

        //
        // C O N V E R T    C O O R D I N A T E S
        //

        private void TransformAndDrawLine(Graphics g, Pen p, int X, int Y, int ToX, int ToY)
        {
            try
            {
                // The multiply and divide run in integer arithmetic before the result becomes a
                // double, so fractions are truncated: with w 250, X 419 gives 104750/500 = 209,
                // not 209.5.
                double dX = X * w / width;
                double dY = Y * h / height;
                double dToX = ToX * w / width;
                double dToY = ToY * h / height;

                X = (int)dX;
                Y = (int)dY;
                ToX = (int)dToX;
                ToY = (int)dToY;



                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.DrawLine(p, new Point(X, Y), new Point(ToX, ToY));
            }
            catch (Exception ) { }

            return;
        }

        //
        // R E A D    H A N D    P O S I T I O N S
        //

        private void ReadHandsPosition()
        {

            /* H O U R    H A N D    */

            try
            {
                // nHour is 0 to 11 and Minute/12 adds 0 to 4, so i stays within 0 to 59 and moves
                // one point every twelve minutes; at 15:36 i = 15 + 3 = 18, and the opposite point
                // iO is 48.
                int nHour = dtNow.Hour >= 12 ? dtNow.Hour - 12 : dtNow.Hour;
                int i = 5 * nHour + dtNow.Minute / 12;
                int iO = i >= 30 ? i - 30 : i + 30;
                // The tip scales point i by two thirds and adds a fixed offset, while the start
                // scales point iO by one third with a larger offset; for i 0, (409,118) gives the
                // tip (818/3+139, 236/3+47) = (411,125).
                int X = pX[i].X;
                int Y = pX[i].Y;
                int iX = pX[iO].X;
                int iY = pX[iO].Y;

                // correction
                int phx = X * 2 / 3 + 139;
                int phy = Y * 2 / 3 + 47;
                int ophx = iX / 3 + 279;
                int ophy = iY / 3 + 94;

                m_phx = phx;
                m_phy = phy;
                m_ophx = ophx;
                m_ophy = ophy;

            }
            catch (Exception ) { }

            /* M I N U T E    H A N D */

            try
            {
                // The minute tip is table point Minute unscaled, and its start, like the hour
                // hand's, is the opposite point at one third plus the same offset; the second hand
                // below follows the same rule.
                int mi = dtNow.Minute;
                int miO = mi >= 30 ? mi - 30 : mi + 30;
                int pmx = pX[mi].X;
                int pmy = pX[mi].Y;
                int opmx = pX[miO].X;
                int opmy = pX[miO].Y;

                // correction
                int iopmx = opmx / 3 + 279;
                int iopmy = opmy / 3 + 94;

                m_pmx = pmx;
                m_pmy = pmy;
                m_opmx = iopmx;
                m_opmy = iopmy;

            }
            catch (Exception ) { }

            /* S E C O N D     H A N D */
            try
            {
                int si = dtNow.Second;
                int si_0 = si >= 30 ? si - 30 : si + 30;
                int psx = pX[si].X;
                int psy = pX[si].Y;
                int opsx = pX[si_0].X;
                int opsy = pX[si_0].Y;

                // correction
                int iopsx = opsx / 3 + 279;
                int iopsy = opsy / 3 + 94;

                m_psx = psx;
                m_psy = psy;
                m_opsx = iopsx;
                m_opsy = iopsy;

            }
            catch (Exception ) { }
            return;

        }

        //
        // O N    P A I N T
        //

        private void OnPaint(Graphics g)
        {

            // Until Start has filled pX there are no points, and ReadHandsPosition uses indices up
            // to 59, so nothing is drawn.
            if (pX.Count < 60) return;

            ReadHandsPosition();

            Color c1 = Color.FromArgb(255, 0, 0);
            Color c2 = Color.FromArgb(50, 50, 50);
            Color c3 = Color.FromArgb(20, 20, 20);
            Pen p1 = new Pen(c1, 1.0F); // red
            Pen p2 = new Pen(c2, 3.0F); // gray
            Pen p3 = new Pen(c3, 2.0F); // darkgray

            // This order draws the second hand over the minute hand and both over the hour hand.
            TransformAndDrawLine(g, p2, m_ophx, m_ophy, m_phx, m_phy);          // hour   hand
            TransformAndDrawLine(g, p3, m_opmx, m_opmy, m_pmx, m_pmy);          // minute hand
            TransformAndDrawLine(g, p1, m_opsx, m_opsy, m_psx, m_psy);          // second hand

            return;
        }




    }
}
