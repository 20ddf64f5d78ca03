/*
 * Produces licence codes in two ways: a PUK computed by a T-SQL script run through
 * LicenseDataAccess, and a five-character company key computed locally from a name. CalcPuk fills
 * the sqlPuk template with quote-escaped arguments and passes the script on. That script calls
 * dbo.PreencheResto, which CreateFucntionPreencheResto installs in the database when no function
 * of that name exists. CompanyKeyIsValid recomputes the key with GetCompanyKey and compares it to
 * the one supplied.
 */
using System;
using System.Text;

namespace BridaNor
{
    public static class PukValidate
    {
        #region Public Function
        public static string CalcPuk(string pin, string pin2, string companyName)
        {
            string strPuk = sqlPuk;
            // Each placeholder sits inside a single-quoted SQL literal, so quotes must be escaped
            // first. A null argument makes Replace remove the placeholder, leaving an empty
            // literal.
            strPuk = strPuk.Replace("@@strPinIn", EscapeSqlLiteral(pin));
            strPuk = strPuk.Replace("@@strPin2In", EscapeSqlLiteral(pin2));
            strPuk = strPuk.Replace("@@strNomeEmpresaIn", EscapeSqlLiteral(companyName));

            string va1ueToReturn = OBROTRA.DataAccess.License.LicenseDataAccess.CalcPuk(strPuk);
            return va1ueToReturn;
        }
        #endregion

        #region Private Function

        /// <summary>
        /// T-SQL writes a quote inside a literal by doubling it, so it's becomes it''s. Null is
        /// passed through as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The IF NOT EXISTS guard lets repeated calls run without failing on an existing function.
        /// The body is passed to sp_sqlexec as an N'...' literal, which is why its own quotes are
        /// doubled, as in ''0''.
        /// </summary>
        private static void CreateFucntionPreencheResto()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("IF  Not EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[PreencheResto]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT')) ");
            builder.AppendLine("Begin");
            builder.AppendLine(" exec sp_sqlexec N'Create Function [dbo].[PreencheResto](@strTexto  as varchar(100), @intTamMaximo  int) ");
            builder.AppendLine(" returns varchar(50) ");
            builder.AppendLine(" as ");
            builder.AppendLine(" begin ");
            builder.AppendLine(" declare @intCont  Int ");
            builder.AppendLine(" declare @blnFlag  int ");
            builder.AppendLine(" declare @res varchar(100) ");
            builder.AppendLine(" declare @ch varchar(10) ");
            builder.AppendLine(" set @IntCont=0 ");
            builder.AppendLine(" set @blnflag = 0 ");
            builder.AppendLine(" set @res = @strTexto ");
            builder.AppendLine(" --Se ainda não foi atingido o tamamnho pretendido para a string ");
            // Appends characters until the length reaches @intTamMaximo, alternating letter then
            // digit, both taken from the running counter. Padding '12' to 6 gives '12A1C3':
            // counter 0 yields 'A', 1 yields '1', 2 yields 'C', 3 yields '3'. Input already at
            // that length comes back unchanged.
            builder.AppendLine(" While Len(@res) < @intTamMaximo begin ");
            builder.AppendLine(" --      Coloca Letra ou numero ");
            builder.AppendLine(" If @blnFlag = 1 begin ");
            builder.AppendLine(" set @ch = Char( (@IntCont % 10) + Ascii(''0'') ) ");
            builder.AppendLine(" end ");
            builder.AppendLine(" Else begin ");
            builder.AppendLine(" set @ch = Char(((@IntCont % 26) + Ascii(''A''))) ");
            builder.AppendLine(" End  ");
            builder.AppendLine(" set @res = @res + @ch ");
            builder.AppendLine(" set @blnflag = ( case when @blnFlag = 0 then 1 else 0 end ) ");
            builder.AppendLine(" set @intCont = @intCont + 1 ");
            builder.AppendLine(" end ");
            builder.AppendLine(" return @res ");
            builder.AppendLine(" End ' ");
            builder.AppendLine(" End ");
            OBROTRA.DataAccess.License.LicenseDataAccess.SQLExecuteNonQuery(builder.ToString());
        }

        //Desencadeia a criação da key do sistema
        //apartir dos dados que a aplicação obteve do servidor
        public static string GetCompanyKey(string sCompanyName)
        {
            int iCalcValue = 0;
            string sCompanyKey = null;
            int i = 1;
            // The loop advances i twice per pass, so only code points at indices 0, 2, 4 and so on
            // are summed; for "AB" the sum is 65. An empty name gives 0, and a null name throws on
            // Length.
            for (i = 0; i < sCompanyName.Length; i++)
            {
                iCalcValue = iCalcValue + char.ConvertToUtf32(sCompanyName, i);
                i++;
            }
            char cMinus = 'A';
            char cNumber = '0';
            int cMinusAsInt = (int)cMinus;
            int cNumberAsInt = (int)cNumber;

            //cálculo da chave propriamente dita (5 caracteres)

            sCompanyKey = char.ConvertFromUtf32((int)(Math.Abs(iCalcValue) % 26 + (int)cMinusAsInt));
            sCompanyKey += char.ConvertFromUtf32((int)(Math.Abs(iCalcValue) % 10 + (int)cNumberAsInt));
            sCompanyKey += char.ConvertFromUtf32((int)(Math.Abs(iCalcValue) % 12 + (int)cMinusAsInt));
            sCompanyKey += char.ConvertFromUtf32((int)((char.ConvertToUtf32(sCompanyKey, 0) + char.ConvertToUtf32(sCompanyKey, 1)) % 10 + (int)cNumberAsInt));
            sCompanyKey += char.ConvertFromUtf32((int)((char.ConvertToUtf32(sCompanyKey, 1) + char.ConvertToUtf32(sCompanyKey, 3)) % 26 + (int)cMinusAsInt));
            return sCompanyKey;
        }
        //Verifica se a key do sistema é válida
        //apartir dos dados que a aplicação obteve do servidor
        public static bool CompanyKeyIsValid(string sCompanyName, string sCurrentCompanyKey)
        {
            // String equality is ordinal and case-sensitive, so a key in lower case fails.
            return GetCompanyKey(sCompanyName) == sCurrentCompanyKey;
        }
        #endregion        

        #region DataObject
        /// <summary>
        /// Both PINs are padded to 50 characters with dbo.PreencheResto, and the company name is
        /// overwritten by a fixed sequence, so it does not affect the result. Each of 15 passes
        /// sums four PIN characters, starting at position 2 and moving three places per pass (2–5,
        /// 5–8, up to 44–47). It adds PIN2 character n and a fixed-sequence character at n+1 or
        /// n−1. Passes 3 and 15 emit the sum modulo 10 as a digit, the others modulo 26 as a
        /// letter. A check digit from alternately adding and subtracting those 15 characters,
        /// absolute value modulo 10, makes 16 characters.
        /// </summary>
        private static string sqlPuk = @"
                declare @strPinIn varchar(500) 
	            declare @strPin2In varchar(500) 
	            declare @strNomeEmpresaIn as varchar(500) 
	            SET @strPinIn = '@@strPinIn' 
	            SET @strPin2In = '@@strPin2In'
	            SET @strNomeEmpresaIn = '@@strNomeEmpresaIn'

	            declare @intcont1 int 
	            declare @intcont2 int 
	            declare @intcont3 int 
	            declare @intsoma int 
 
	            declare @strPin varchar(100) 
	            declare @strPin2 varchar(100) 
	            declare @strNomeEmpresa varchar(100) 
 
	            declare @strDebug varchar(500) 
 
	            declare @strPuk  varchar(500) 
	            set @strPuk = '' 
 
	            set @strPin		= @strPinIn  
	            set @strPin2	= @strPin2In  
	            set @strNomeEmpresa= @strNomeEmpresaIn  
 
	            set @intcont1  = 0 
	            set @intcont2  = 0 
	            set @intcont3  = 0 
 
	            set @strdebug = '' 
  
	            --Garante que as 3 variáveis tenham exactamente 20 caracteres 
	            set @strPin = dbo.PreencheResto(@strPin, 50) 
	            set @strPin2 = dbo.PreencheResto(@strPin2, 50) 
 
	            print @strPin
	            print @strPin2

	            --**************************************************** 
	            --19-11-2001; Como o PUK passou a não depender da Empresa colocamos em comentário a linha abaixo e substituimos 
	            --por uma sequencia de caracteres 
	            --@strNomeEmpresa = PreencheResto(@strNomeEmpresa, Len(@strPin)) 
	            set @strNomeEmpresa = '0A1B2C3D4E5F6G7H8I9J' 
	            --**************************************************** 
	            set @intcont3 = 2 
	            --**************************************************** 
	            --Compoe o PUK (6 caractes ->L L N L L N) 
	            --**************************************************** 
	            set @intsoma  = 0 
	            set @intcont1 = 1	 
	            while @intcont1 <= 15 begin 
		            --**************************************************** 
		            --Ciclo que obtem o iésimo caracter dos 6 que constituem o PUK 
		            --**************************************************** 
		            set @intcont2 = 1  

		            while @intcont2 <= 4 begin 
			            set @strdebug = @strdebug + isnull(substring(@strPin, @intcont3, 1), '') 
 
			            set @intsoma = @intsoma + Ascii(substring(@strPin, @intcont3, 1)) 
			            set @intcont3 = @intcont3 + 1 
 
			            set @intcont2 = @intcont2 + 1 
		            end 
		
		            --print	@intcont2
		            --print	@intcont1
		            print @strdebug

		            --Associa o PIN com o PIN2 e Nome da empresa 
		            if (@intcont1 % 2)= 1 begin 
				            --Relaciona PIN com PIN2 
				            set @strdebug = @strdebug + isnull(substring(@strPin2, @intcont1, 1), '') 
				            set @intsoma = @intsoma + ascii(substring(@strPin2, @intcont1, 1)) 
				            --Relaciona PIN com o nome da empresa 
			            set @strdebug = @strdebug +isnull(substring(@strNomeEmpresa, @intcont1 + 1, 1) ,'')
				            set @intsoma = @intsoma + ascii(substring(@strNomeEmpresa, @intcont1 + 1, 1)) 
		            end else begin --           Case 2, 4, 6 
				            --Relaciona PIN com PIN2 
			            set @strdebug = @strdebug +isnull(substring(@strPin2, @intcont1, 1) , '')
				            set @intsoma = @intsoma + ascii(substring(@strPin2, @intcont1, 1)) 
				            --Relaciona PIN com o nome da empresa 
			            set @strdebug = @strdebug +isnull(substring(@strNomeEmpresa, @intcont1 - 1, 1) ,'')
				            set @intsoma = @intsoma + ascii(substring(@strNomeEmpresa, @intcont1 - 1, 1)) 
		            End  
 

		            --**************************************************** 
		            set @intcont3 = @intcont3 - 1 
		            --**************************************************** 
		            --Define se é letra(L - [A..Z]) ou número (N - [0..9]) 
		            --**************************************************** 
 
		            set @strdebug = @strdebug + isnull(cast( @intsoma as varchar(5)) ,'')

		            If (@intcont1 = 3 )Or (@intcont1 = 15 ) begin 
			            --Coloca número de [0..9] 
			            set @strPuk = @strPuk + isnull(char((@intsoma % 10) + ascii('0')),'') 
			            set @strdebug = @strdebug +isnull(char((@intsoma % 10) + ascii('0')) , '')
 
		            end Else begin 
			            --**************************************************** 
			            --Coloca letra de [A..Z] 
			            --**************************************************** 
			            set @strPuk = @strPuk +isnull(char((@intsoma % 26) + ascii('A')) , '') 
			            set @strdebug = @strdebug +isnull(char((@intsoma % 26) + ascii('A')), '') 
		            End  
		            --**************************************************** 
		            set @intsoma = 0 
		            set @strdebug = isnull(@strdebug, '') +'--' 
		            set @intcont1 = @intcont1 + 1  
	            end 

		            print @strdebug
	            print @intsoma

	            set @intsoma = 0 
	            --**************************************************** 
	            --ciclo para determinar o CRC do PUK(6 primeiros caracteres) 
	            --**************************************************** 
	            SET @intcont1 = 1  
	            WHILE  @intcont1 <= 15 begin 
 
		            if ( (@intcont1 %2) = 1 ) begin--            Case 1, 3, 5 
				            set @intsoma = @intsoma + ascii(substring(@strPuk, @intcont1, 1)) 
		            end else begin --            Case 2, 4, 6 
				            set @intsoma = @intsoma - ascii(substring(@strPuk, @intcont1, 1)) 
		            End  
		            SET @intcont1 = @intcont1 +1  
	            END 
	            --**************************************************** 
	            --Adiciono o 7º caracter(sempre de [0..9]) referente ao* CRC associado aos 6 primeiros 
	            --**************************************************** 
	 
		            print @strPuk

	            set @strPuk = rtrim(@strPuk) + isnull(char((Abs(@intsoma) % 10) + ascii('0')) , '')
	            --**************************************************** 
		            print @strPuk
	            SELECT CAST(@strPuk as nvarchar(MAX)) ";
        #endregion
    }
}
