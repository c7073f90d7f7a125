/*
 * Loads a Shift_JIS template into sorce and returns filled copies of it by replacing numbered
 * placeholders. TemplateHtmlFileRead must run first. Each replace method starts again from the
 * unchanged template, so both can be called many times.
 */
using System;

namespace excel2fmt
{
	class FmtMacroWrite
	{
		private string sorce;

		public FmtMacroWrite()
		{
		}

		public void TemplateHtmlFileRead(string filepath)
		{
			System.Net.WebClient wc = new System.Net.WebClient();
			wc.Encoding = System.Text.Encoding.GetEncoding("Shift_JIS");
			sorce = wc.DownloadString(filepath);
			wc.Dispose();
		}

		public string FmtHdMacroReplace(string[] FmthdMacro, string[] FmthdMacro_ext)
		{
			int num = 1;

			// Placeholder numbers run on from the first array into the second; with 3 macros and 2
			// extra ones, the extra values fill {hdmacro4} and {hdmacro5}. A null or empty value
			// removes its placeholder, and CRLF line breaks become <br>.
			string text = sorce;
			for(int i=0; i<FmthdMacro.Length; i++){
				string buff = "{hdmacro#}".Replace("#", num.ToString());
				if(FmthdMacro[i] != null && FmthdMacro[i].Length != 0){
					string rep = FmthdMacro[i];
					rep = rep.Replace("\r\n", "<br>");
					text = text.Replace(buff, rep);
				}
				else{
					text = text.Replace(buff, "");
				}
				num++;
			}

			for(int k=0; k<FmthdMacro_ext.Length; k++){
				string buff = "{hdmacro#}".Replace("#", num.ToString());
				if(FmthdMacro_ext[k] != null && FmthdMacro_ext[k].Length != 0){
					string rep = FmthdMacro_ext[k];
					rep = rep.Replace("\r\n", "<br>");
					text = text.Replace(buff, rep);
				}
				else{
					text = text.Replace(buff, "");
				}
				num++;
			}
			return text;
		}

		public string FmtFieldMacroReplace(int f_num, string[] Frec_Macros, string f_name)
		{
			int num = 1;

			// f_num counts from zero, while the number shown counts from one, so f_num 0 fills
			// {FieldNo} with 1.
			int disp_num = f_num+1;

			string text = sorce;
			text = text.Replace("{FieldNo}", disp_num.ToString());
			text = text.Replace("{FieldName}", f_name);
			// Placeholders numbered past the array's length stay in the text unchanged.
			for(int u=0; u<Frec_Macros.Length; u++){
				string buff = "{FieldMacro#}".Replace("#", num.ToString());
				if(Frec_Macros[u] != null && Frec_Macros[u].Length != 0){
					string rep = Frec_Macros[u];
					rep = rep.Replace("\r\n", "<br>");
					text = text.Replace(buff, rep);
				}
				else{
					text = text.Replace(buff, "");
				}
				num++;
			}
			return text;
		}
	}
}
