/*
 * Ties a header, its field records and its format strings into one format and moves them through a
 * LibraryStream in that order. Read and Write take their loop counts from hdr.rec_cnt and
 * hdr.str_cnt, so SetHeader has to bring those counts in line with the collections before Write.
 */
using System;

namespace BaseV5
{
	/// <summary>
	/// Versionが変更されたフォーマットのオブジェクト定義
	/// </summary>
	[Serializable]
	public class FormatV4Obj
	{
		public FieldV4s Fields;	//フィールド
		public FormatHeaderV4 hdr;	//フォーマットヘッダ
		public FormatStringV4s Fstrs;	//フォーマットストリング

		//フォーマットの１行分を読込む
		public bool Read(LibraryStream r){
			//フォーマットのヘッダを読み込んでメモリに記録する
			this.hdr.Read(r);

			//フィールドを個数分繰り返し読込む
			for(int i = 0 ; i < this.hdr.rec_cnt ; i++){
				FieldV4 wtmpFieldV4 = new FieldV4();
				//フィールドデータを読み込んでメモリに記録する
				wtmpFieldV4.Read(r);
				// Fields are appended, so reading into an object that already holds fields leaves
				// the old ones in front.
				this.Fields.Add(wtmpFieldV4);	//Fieldsを追加します
			}
			//フォーマットストリングを個数分繰り返し読込む
			if(this.hdr.str_cnt > 0){
				for(int i = 0 ; i < this.hdr.str_cnt ; i++){
					FormatStringV4 wtmpStringV4 = new FormatStringV4();	//ストリングを生成する
					//フォーマットストリング読込む
					wtmpStringV4.Read(r);
					this.Fstrs.Add(wtmpStringV4); //Fstrsを追加します
				}
			}
			return false;
		}
		// フォーマットの１行分を書出す
		public bool Write(LibraryStream w){
			//フォーマットのヘッダを書き出し用に転記する
			this.hdr.Write(w);
			//フィールドを個数分繰り返し書出す
			for(int i = 0 ; i < this.hdr.rec_cnt ; i++){
				this.Fields[i].Write(w);
			}
			//フォーマットストリングを個数分繰り返し書出す
			for(int i = 0 ; i < this.hdr.str_cnt ; i++){
				this.Fstrs[i].Write(w);
			}
			return false;
		}

		public FormatV4Obj(){
			Fields = new FieldV4s();
			hdr = new FormatHeaderV4();
			Fstrs = new FormatStringV4s();
		}
		//フォーマットを新規に作成する
		public bool NewCreate(string fname){
			//フォーマットのヘッダを作成する
			this.hdr.NewCreate(fname);
			return true;
		}
		/// <summary>
		/// フォーマットクラスのデータを元にしてヘッダの件数・レコード長・ページ数を設定する
		/// </summary>
		/// <returns></returns>
		public bool SetHeader(){
			//フォーマットのヘッダを作成する
			this.hdr.rec_cnt = (short)this.Fields.Count;
			this.hdr.str_cnt = (short)this.Fstrs.Count;
			this.hdr.rec_len = 0;
			for(int i = 0 ; i < this.hdr.rec_cnt ; i++){
				FieldV4 tmpFieldV4 = this.Fields[i];
				//１レコード構成要素バイト数　＝　各フィールドの長さの全体の合計
				this.hdr.rec_len += (ushort)tmpFieldV4.len;
				//データ枚数の確保は最大の値で行う
				if(this.hdr.pg_cnt < tmpFieldV4.page){
					this.hdr.pg_cnt = tmpFieldV4.page;
				}
			}
			this.hdr.data_len = 0;	//インデックス情報０件
			return true;
		}
	}
}
