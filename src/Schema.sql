-- 仓库系统数据库表（类库用到的表与列），单据号为主键；H_ 开头的是备份表，列与原表相同
create table Authority (AuthorityIndex int primary key, AuthorityName varchar(50) not null);
create table Logined (IPString varchar(50) not null, WHCode varchar(10) not null);

create table InOrder (InNo varchar(20) primary key, WHCode varchar(10) not null, InDate date not null);
create table InDetail (InNo varchar(20) not null, ItemNo int not null, primary key (InNo, ItemNo));
create table SO_In (SONo varchar(20) not null, InNo varchar(20) not null, primary key (SONo, InNo));
create table ReceiveOrder (ReceiveNo varchar(20) primary key, SONo varchar(20) not null, WHCode varchar(10) not null);
create table ReceiveDetail (ReceiveNo varchar(20) not null, ItemNo int not null, primary key (ReceiveNo, ItemNo));
create table OutOrder (OutNo varchar(20) primary key, WHCode varchar(10) not null);
create table CLPDetail (OutNo varchar(20) not null, InNo varchar(20) not null, primary key (OutNo, InNo));

create table H_InOrder (InNo varchar(20) primary key, WHCode varchar(10) not null, InDate date not null);
create table H_InDetail (InNo varchar(20) not null, ItemNo int not null, primary key (InNo, ItemNo));
create table H_SO_In (SONo varchar(20) not null, InNo varchar(20) not null, primary key (SONo, InNo));
create table H_ReceiveOrder (ReceiveNo varchar(20) primary key, SONo varchar(20) not null, WHCode varchar(10) not null);
create table H_ReceiveDetail (ReceiveNo varchar(20) not null, ItemNo int not null, primary key (ReceiveNo, ItemNo));
create table H_OutOrder (OutNo varchar(20) primary key, WHCode varchar(10) not null);
create table H_CLPDetail (OutNo varchar(20) not null, InNo varchar(20) not null, primary key (OutNo, InNo));

insert into Authority (AuthorityIndex, AuthorityName) values (0, '入仓信息查询');
insert into Authority (AuthorityIndex, AuthorityName) values (1, '出仓管理');
insert into Authority (AuthorityIndex, AuthorityName) values (2, '用户管理');
insert into Authority (AuthorityIndex, AuthorityName) values (3, '权限管理');
