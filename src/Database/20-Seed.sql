-- Rows that no job creates: the indices and the first administrator.

INSERT INTO Gui(GuiID,GuiEnName,GuiName) VALUES(1,N'K1',N'钻屑瓦斯解吸指标');
INSERT INTO Gui(GuiID,GuiEnName,GuiName) VALUES(2,N'S',N'钻屑量');
INSERT INTO Gui(GuiID,GuiEnName,GuiName) VALUES(3,N'Δh2',N'钻屑解吸指标');

INSERT INTO UserDefine(LoginID,LoginName,Name,UserType,EmployeeCode,Telephone,EMail,RegistDate)
  VALUES('admin',N'admin',N'系统管理员',9,N'',N'',N'',GETDATE());
